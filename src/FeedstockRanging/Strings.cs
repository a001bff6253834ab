using System.Resources;

namespace FeedstockRanging
{
	#region ResourceStrings class
	/// <summary>
	/// The ResourceStrings class contains the strings used for UI that are resources defined in the assembly.
	/// </summary>
	internal partial class Strings
	{
	    #region Legend commands

		/// <summary>
		/// Gets the Base Legend string.
		/// </summary>
		public static string ShowLegendBase
		{
			get
			{
				// Each getter looks up its key through ResourceManager on every call, so a culture
				// change shows up on the next read.
				return ResourceManager.GetString("ShowLegendBase", resourceCulture);
			}
		}

		/// <summary>
		/// Gets the Improvements Legend string.
		/// </summary>
		public static string ShowLegendImprovements
		{
			get
			{
				return ResourceManager.GetString("ShowLegendImprovements", resourceCulture);
			}
		}

		/// <summary>
		/// Gets the Reductions Legend string.
		/// </summary>
		public static string ShowLegendReductions
		{
			get
			{
				return ResourceManager.GetString("ShowLegendReductions", resourceCulture);
			}
		}

		/// <summary>
		/// Gets the Extremes Legend string.
		/// </summary>
		public static string ShowLegendExtremes
		{
			get
			{
				return ResourceManager.GetString("ShowLegendExtremes", resourceCulture);
			}
		}

		/// <summary>
		/// Gets the None Legend string.
		/// </summary>
		public static string ShowLegendNone
		{
			get
			{
				return ResourceManager.GetString("ShowLegendNone", resourceCulture);
			}
		}
		#endregion

		#region Ranging

		/// <summary>
		/// Gets the Ranging string.
		/// </summary>
		public static string Ranging
		{
			get
			{
				return ResourceManager.GetString("Ranging", resourceCulture);
			}
		}
		#endregion

		#region Dash

		/// <summary>
		/// Gets the Dash string.
		/// </summary>
		public static string Dash
		{
			get
			{
				return ResourceManager.GetString("Dash", resourceCulture);
			}
		}
		#endregion

		#region Percent

		/// <summary>
		/// Gets the Percent string.
		/// </summary>
		public static string Percent
		{
			get
			{
				return ResourceManager.GetString("Percent", resourceCulture);
			}
		}
		#endregion

		#region Rotate x label text

		/// <summary>
		/// Gets the Rotate X Label Text string.
		/// </summary>
		public static string RotateXLabelText
		{
			get
			{
				// This key has spaces, unlike the others; resource names must match it exactly.
				return ResourceManager.GetString("Rotate X Label Text", resourceCulture);
			}
		}
		#endregion

	}
	#endregion
}
