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
                IDataCategory[] array = new IDataCategory[children.Count];
                children.CopyTo( array );
                return array;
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
        public abstract void SpamChildren( string initShowOption );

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
    }
}
