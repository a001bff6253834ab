using System.Windows.Forms;

//****************************************
//
// DataViewCategory.cs
//
// Contains the DataViewCategory abstract class.
//   Defines the data view category interface and some useful methods.
//
//****************************************

namespace FeedstockRanging
{
    /// <summary>
    /// Define the data view category interface and some usefull methods
    /// </summary>
    public abstract class DataViewCategory : AbstractDataCategory, IDataViewCategory
    {
        protected string title;
        protected string subTitle;

        /// <summary>
        /// Create a DataViewCategory object
        /// </summary>
        public DataViewCategory()
        {
        }

        /// <summary>
        /// Create the control that will be used to view data
        /// </summary>
        /// <returns>the created control</returns>
        public abstract Control CreateViewControl();

        /// <summary>
        /// Set the view control
        /// </summary>
        /// <param name="viewControl">the control to be set</param>
        public abstract void SetViewControl( Control viewControl );

        /// <summary>
        /// View data
        /// </summary>
        /// <param name="viewControl">control used to view data</param>
        public abstract void ViewData( Control viewControl );

        /// <summary>
        /// Repaint special chart view
        /// </summary>
        public abstract void Repaint();
        
        /// <summary>
        /// Clear the data view
        /// </summary>
        public abstract void Clear();

        /// <summary>
        /// Prints the contents of the data view.
        /// </summary>
        public abstract void Print();

		/// <summary>
		/// Displays a preview of the contents of the data view.
		/// </summary>
		public abstract void PrintPreview();

		/// <summary>
		/// Displays the page setup dialog box.
		/// </summary>
		public abstract void PrintPageSetup();
    
        /// <summary>
        /// Populate the child nodes which are not data nodes.
        /// </summary>
        /// <param name="xNode">node to be populated</param>
        public override void PopulateNode(TreeNode xNode)
        {
        }

        /// <summary>
        /// Gets the title of the data view.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// Gets the subtitle of the data view.
        /// </summary>
        public string SubTitle
        {
            get
            {
                return subTitle;
            }
            set
            {
                subTitle = value;
            }
        }


    }
}
