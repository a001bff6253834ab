using System.Windows.Forms;

namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for IDataViewCategoryGroup.
	/// </summary>
	public interface IDataViewCategoryGroup:IDataCategory
	{
		#region
		/// <summary>
		/// spawn all children 
		/// </summary>
		void SpawnChildren(string initShowOption);
		/// <summary>
		/// Children holds what AddChild added, as IDataCategory so groups and viewers mix.
		/// </summary>
		IDataCategory[] Children{get;}
		void AddChild(IDataCategory child);
		#endregion
	}
}
