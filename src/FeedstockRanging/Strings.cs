using System.Resources;

namespace FeedstockRanging
{
	#region ResourceStrings class
	/// <summary>
	/// The ResourceStrings class contains the strings used for UI that are resources defined in the assembly.
	/// </summary>
	public class Strings
	{
		/// <summary>
		/// Protected so the class is not created; all members are static.
		/// </summary>
		protected Strings() {}
	    #region Legend commands

		/// <summary>
		/// Gets the Base Legend string.
		/// </summary>
		public static string ShowLegendBase
		{
			get
			{
				// Each getter looks up its key through Localizer on every call, so a culture
				// change shows up on the next read.
				return Localizer.GetString("ShowLegendBase");
			}
		}

		/// <summary>
		/// Gets the Improvements Legend string.
		/// </summary>
		public static string ShowLegendImprovements
		{
			get
			{
				return Localizer.GetString("ShowLegendImprovements");
			}
		}

		/// <summary>
		/// Gets the Reductions Legend string.
		/// </summary>
		public static string ShowLegendReductions
		{
			get
			{
				return Localizer.GetString("ShowLegendReductions");
			}
		}

		/// <summary>
		/// Gets the Extremes Legend string.
		/// </summary>
		public static string ShowLegendExtremes
		{
			get
			{
				return Localizer.GetString("ShowLegendExtremes");
			}
		}

		/// <summary>
		/// Gets the None Legend string.
		/// </summary>
		public static string ShowLegendNone
		{
			get
			{
				return Localizer.GetString("ShowLegendNone");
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
				return Localizer.GetString("Ranging");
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
				return Localizer.GetString("Dash");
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
				return Localizer.GetString("Percent");
			}
		}
		#endregion

		#region Total

		/// <summary>
		/// Gets the Total string.
		/// </summary>
		public static string Total
		{
			get
			{
				return Localizer.GetString("Total");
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
				return Localizer.GetString("Rotate X Label Text");
			}
		}
		#endregion

	}
	#endregion
}
