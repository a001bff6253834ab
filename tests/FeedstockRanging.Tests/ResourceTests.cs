using Xunit;

namespace FeedstockRanging.Tests
{
	public class ResourceTests
	{
		/// <summary>
		/// A string from each string resource file comes back through the program's own accessors.
		/// </summary>
		[Fact]
		public void EachResourceFileGivesItsStrings()
		{
			Assert.Equal("Total ", Strings.Total);
			Assert.StartsWith("The program is unable to read", Properties.Resources.FailedToReadDatabase);
			Assert.Equal("Parametric Analysis", new ParametricAnalysisGroup().DisplayName);
		}
	}
}
