using AspenPimsDataSource;

using SimpleCharting;

//**********************************************************************************
//
//  SolutionCaseGroup Class
//  This class is a data viewer node 
//  which is derived from DataViewCategoryGroup class and it serves small but important 
//  part in the Analysis Workspace list
//
//**********************************************************************************
namespace FeedstockRanging
{
    /// <summary>
    /// Plain grouping node that only carries a solution ID and a label; its children are added by
    /// the parent that creates it.
    /// </summary>
    public class SolutionCaseGroup : DataViewCategoryGroup
    {
        public int iSolutionID;

        //================================
        public int SolutionID
        {
            get { return iSolutionID; }
            set { iSolutionID = value; }
        }
        //=================================================
        public SolutionCaseGroup(string displayName)
            : base()
        {
            this.displayName = displayName;
            // Zero marks a group that is not tied to a solution.
            iSolutionID = 0;
        }
        //--------------------------------------------------
        public SolutionCaseGroup(int iSolutionID, string displayName)
            : base()
        {
            this.displayName = displayName;
            this.iSolutionID = iSolutionID;
        }
        //--------------------------------------------------
        public override void SpawnChildren(string initShowOption)
        {
        }
    }  // end public class SolutionCaseGroup : DataViewCategoryGroup
}
