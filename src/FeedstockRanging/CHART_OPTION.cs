/*
 * Numbers each kind of chart a chart viewer can show, with None as zero and COUNT closing the
 * list.
 */
namespace FeedstockRanging
{
	/// <summary>
	/// Summary description for CHART_OPTION.
	/// </summary>
	public enum CHART_OPTION
	{
		None						= 0,
		SolutionIndice				= 1,
		SolutionRanging				= 2,
		SolutionAllocation			= 3,
		FeedBasketReduction			= 4,
		ParametricAnalysis 			= 5,
		GoalProgramming				= 6,
        SolutionDisplay             = 7,
        CrudeTBPCurve               = 8,
		CutTBPCurve					= 9,
		/// <summary>
		/// COUNT equals the number of members above it, since they run from 0 through 9 without
		/// gaps.
		/// </summary>
		COUNT						= 10
	}	
}
