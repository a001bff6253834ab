using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace FeedstockRanging
{
	/// <summary>
	/// Required for all data categories, display within all category CategoryViews.	
	/// </summary>
	public abstract class AbstractDataCategory:IDataCategory
	{
		/// <summary>
		/// Used as the name shown next to this category's top-level folder.
		/// </summary>
		protected string displayName;//the name displayed next to the top level categories folder.
		protected bool isOnFocus;

		private ResourceManager resManager;
		public AbstractDataCategory()
		{
			Assembly assembly=Assembly.GetExecutingAssembly();
			// Strings come from the FeedstockRanging.FeedstockRanging resources in this assembly;
			// a wrong base name fails only when a string is first looked up.
			resManager=new ResourceManager("FeedstockRanging.FeedstockRanging", assembly);			
		}
		public abstract void PopulateNode(TreeNode xNode);//used for populating tree node with available data objects.
		public string DisplayName
		{
			set{this.displayName=value;}
			get{return this.displayName;}
		}
		public bool IsOnFocus
		{
			set{this.isOnFocus=value;}
			get{return this.isOnFocus;}
		}
		/// <summary>
		/// Looks up a localized string for the current UI culture; an unknown ID returns null.
		/// </summary>
		protected string GetString(string stringID)
		{
			return resManager.GetString(stringID);
		}
	}
}
