namespace FeedstockRanging
{
	/// <summary>
	/// to be implemented by the category that needs 
	/// to display items according to the index
	/// </summary>
	public interface IIndexRangeViewer
	{
		#region properties
		/// <summary>
		/// the index to start the viewing from
		/// </summary>
		int StartIndex
		{
			// StartIndex and EndIndex are zero-based and inclusive; EndIndex below StartIndex
			// shows nothing.
			get; set;
		}
		/// <summary>
		/// the index to end the viewing at.
		/// </summary>
		int EndIndex
		{
			get; set;
		}
		#endregion
	}
}
