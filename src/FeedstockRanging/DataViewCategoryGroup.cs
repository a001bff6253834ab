using System;
using System.Collections;
using System.Windows.Forms;

//****************************************
//
//  DataViewCategoryGroup.cs
//
//  Contains the DataViewCategoryGroup class.
//    Represents a data view category that contains other type of
//	data view categories.
//
//****************************************

namespace FeedstockRanging
{
    /// <summary>
    /// Represents a data view category that contains other type of
    /// data view categories.
    /// </summary>
    public abstract class DataViewCategoryGroup : AbstractDataCategory, IDataViewCategoryGroup
    {
		/// <summary>
		/// Children are stored untyped. AddChild is the only path that adds them, so every entry is
		/// an IDataCategory.
		/// </summary>
		protected ArrayList children = new ArrayList();
        
        /// <summary>
        /// Creates a DataViewCategoryGroup
        /// </summary>
        public DataViewCategoryGroup()
        {
        }

        /// <summary>
        /// Gets the children of current category.
        /// </summary>
        public IDataCategory[] Children
        {
            get
            {
                // Returns a copy, so changing the returned array does not change the group.
                IDataCategory[] childArray = new IDataCategory[children.Count];
                children.CopyTo( childArray );
                return childArray;
            }
        }

        /// <summary>
        /// Adds a child category
        /// </summary>
        /// <param name="child">the child category</param>
        public void AddChild( IDataCategory child )
        {
            children.Add( child );
        }

        /// <summary>
        /// Spawn children categories.
        /// </summary>
        public abstract void SpawnChildren( string initShowOption );

        /// <summary>
        /// Populate the child tree nodes
        /// </summary>
        /// <param name="xNode"></param>
        public override void PopulateNode(TreeNode xNode)
        {
			if( children != null )
			{
				// Recurses into each child, so the whole subtree is built. Only children marked as
				// on focus get their nodes expanded.
				for( int i=0; i<children.Count; i++ )
				{
					TreeNode node = 
						xNode.Nodes.Add( ((IDataCategory)(children[i])).DisplayName );
					// The Tag keeps a link from the tree node back to its category.
					node.Tag = children[i];
					((IDataCategory)(children[i])).PopulateNode(node);
                    if( ((IDataCategory)(children[i])).IsOnFocus )
                    {
                        node.Expand();
                    }
				}
			}
		}
		/// <summary>
		/// The subtitle of an analysis entry row: "Model: ModelName; CaseDescription; Description",
		/// leaving out what is null.
		/// </summary>
		protected static string EntrySubTitle(System.Data.DataRow row)
		{
			string subTitle = "";
			if (!row.IsNull("ModelName"))
				subTitle = Strings.Model+(string)row["ModelName"]+"; ";
			if (!row.IsNull("CaseDescription"))
				subTitle += (string)row["CaseDescription"]+"; ";
			if (!row.IsNull("Description"))
				subTitle += (string)row["Description"];
			return subTitle;
		}

		/// <summary>
		/// Adds the node "Case_CaseID Description CaseDescription" of an entry row's solution.
		/// </summary>
		protected SolutionCaseGroup AddCaseGroup(int solID, System.Data.DataRow row)
		{
			SolutionCaseGroup caseGroup = new SolutionCaseGroup(solID, "Case_" + row["CaseID"] + " " + row["Description"] + " " + row["CaseDescription"]);
			AddChild(caseGroup);
			return caseGroup;
		}

		/// <summary>
		/// Makes one paged viewer of a chart.
		/// </summary>
		protected delegate IDataViewCategory ViewerCreator();

		/// <summary>
		/// Splits a chart's items into full pages of SettingHandle.FeedStockFormSetting.NumberOfScroll
		/// items plus one remainder page, each page a viewer from createViewer under a new group
		/// named childGrpName. Returns false, adding nothing, when not even one full page exists.
		/// </summary>
		protected bool AddPagedViewers(SolutionCaseGroup caseGrp, int numberOfItems, string childGrpName,
			string subTitleString, ViewerCreator createViewer)
		{
			int numOfScroll = SettingHandle.FeedStockFormSetting.NumberOfScroll;
			int numberOfGroup = numberOfItems / numOfScroll;
			if(numberOfGroup == 0) return false;

			IDataViewCategoryGroup childGroup = new SolutionCaseGroup(caseGrp.iSolutionID, childGrpName);
			caseGrp.AddChild(childGroup);
			childGroup.IsOnFocus = true;

			// Page names use the en-US number format.
			System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.CultureInfo("en-US").NumberFormat;
			string[] ordinals = { GetString("1st"), GetString("2nd"), GetString("3rd") };
			for(int index=0; index<=numberOfGroup; index++)
			{
				int startIndex = index*numOfScroll;
				int endIndex = Math.Min((index+1)*numOfScroll, numberOfItems)-1;
				if(startIndex > endIndex) break;

				IDataViewCategory child = createViewer();
				if(index == numberOfGroup)
					child.DisplayName = GetString("Remain")+" "+(endIndex-startIndex+1).ToString( numberFormat );
				else if(index < 3)
					child.DisplayName = ordinals[index]+" "+numOfScroll.ToString( numberFormat );
				else
					child.DisplayName = (index+1).ToString( numberFormat )+GetString("th")+" "+numOfScroll.ToString( numberFormat );
				child.SubTitle = subTitleString;
				childGroup.AddChild(child);
				((IIndexRangeViewer)child).StartIndex = startIndex;
				((IIndexRangeViewer)child).EndIndex = endIndex;
			}
			return true;
		}
    }
}
