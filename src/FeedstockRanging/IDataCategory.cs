using System.Windows.Forms;

namespace FeedstockRanging
{
	/// <summary>
	/// Basic encapsulation of a
	/// feedstock ranging resource category
	/// </summary>
	public interface IDataCategory
	{
        #region Focus on this category
		/// <summary>
		/// if this category is on focus, it will be refereshed when 
		/// refresh happens
		/// </summary>
		bool IsOnFocus
		{
			get;
			set;
		}
		#endregion

        #region tree view category name
		/// <summary>
		/// The display name of the aggregated resource.
		/// This name will be displayed on the tree view of the category.
		/// </summary>
		string DisplayName
		{
			// Changing the name after PopulateNode does not rename nodes already added to the
			// tree.
			get;
			set;
		}
		#endregion

        #region populating the category
		/// <summary>
		/// Add each category as a node of a treeview
		/// </summary>
		/// <param name="xNode"></param> The node where all children node will be added.
		/// After the populate node job is done, this node should have all children
		/// on its Nodes collection.
		void PopulateNode(TreeNode xNode);
		#endregion
	}
}
