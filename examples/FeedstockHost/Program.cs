// Does the host program's part: points FeedstockRangingAnalyzer at a results database, then
// shows the window for an option and runs the message loop until it closes, or runs an export.
using System;
using System.IO;
using System.Windows.Forms;
using FeedstockRanging;

namespace FeedstockHost
{
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length < 2 || (args[1].StartsWith("export-") && args.Length < 6))
			{
				Console.Error.WriteLine("FeedstockHost <database file> <option> [all]");
				Console.Error.WriteLine("FeedstockHost <database file> export-parametrics|export-goal|export-ranging <solution> <case> <model> <extension> [rangeType]");
				return 1;
			}
			FeedstockRangingAnalyzer analyzer = new FeedstockRangingAnalyzer();
			// The settings and export files go beside the database, so the host gives a full path.
			analyzer.DatabasePath = Path.GetFullPath(args[0]);
			switch (args[1])
			{
				case "export-parametrics":
					analyzer.OutputParametricsDataToExcelSheet(int.Parse(args[2]), int.Parse(args[3]), args[4], args[5]);
					break;
				case "export-goal":
					analyzer.OutputGoalProgrammingDataToExcelSheet(int.Parse(args[2]), int.Parse(args[3]), args[4], args[5]);
					break;
				case "export-ranging":
					int rangeType = args.Length > 6 ? int.Parse(args[6]) : (int)IterationType.FEEDSTOCK_RANGE;
					analyzer.OutputRangingDataToExcelSheet(int.Parse(args[2]), int.Parse(args[3]), args[4], args[5], rangeType);
					break;
				default:
					// With no host window ShowInFrame shows a top-level window, as Show does, and it
					// also takes "Feedstock Basket Reduction".
					IntPtr handle = analyzer.ShowInFrame(args[1], args.Length > 2 && args[2] == "all", IntPtr.Zero);
					if (handle == IntPtr.Zero)
					{
						Console.Error.WriteLine("No window for option " + args[1]);
						return 1;
					}
					Application.Run((Form)Control.FromHandle(handle));
					break;
			}
			analyzer.Dispose();
			return 0;
		}
	}
}
