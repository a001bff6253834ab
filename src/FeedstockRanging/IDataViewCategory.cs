using System.Windows.Forms;

namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for IDataViewCategory.
	/// </summary>
	public interface IDataViewCategory:IDataCategory
	{
		#region properties
		/// <summary>
		/// The displayed title of this data viewer
		/// </summary>
		string Title
		{
			set;get;
		}
		string SubTitle
		{
			set;get;
		}
        #endregion
		
		#region function definition
		/// <summary>
		/// create a control that the
		/// implemented type uses for viewing
		/// </summary>
		/// <returns></returns>
		Control CreateViewControl();		
		/// <summary>
		/// show the view to the viewer control
		/// </summary>
		/// <param name="viewControl"></param>
		void SetViewControl(Control viewControl);
		/// <summary>
		/// show the view to the viewer control
		/// </summary>
		/// <param name="viewControl"></param>
		void ViewData(Control viewControl);
		/// <summary>
		/// Repaint, Clear and the print calls act on the control set up through SetViewControl.
		/// </summary>
		void Repaint();
		void Clear();
		void Print();
		void PrintPreview();
		void PrintPageSetup();
		#endregion
	}
}
