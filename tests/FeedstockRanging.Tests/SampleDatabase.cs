using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;

namespace FeedstockRanging.Tests
{
	/// <summary>
	/// The sample results database, made from results.sql (copied beside the test assembly):
	/// Path is one shared file per test run, CreateCopy() a private copy for tests that change data.
	/// </summary>
	static class SampleDatabase
	{
		private static string path;

		public static string Path
		{
			get
			{
				if (path == null)
				{
					string file = System.IO.Path.Combine(NewTempFolder(), "Results.mdb");
					// CodeBase, not Location: the test runner may run a shadow copy of the assembly.
					string folder = System.IO.Path.GetDirectoryName(new Uri(typeof(SampleDatabase).Assembly.CodeBase).LocalPath);
					string script = File.ReadAllText(System.IO.Path.Combine(folder, "results.sql"));
					using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
					{
						connection.Open();
						using (SqliteCommand command = new SqliteCommand(script, connection))
						{
							command.ExecuteNonQuery();
						}
					}
					path = file;
				}
				return path;
			}
		}

		/// <summary>A private copy, with the SQL of change (if any) run on it.</summary>
		public static string CreateCopy(string change = null)
		{
			string file = System.IO.Path.Combine(NewTempFolder(), "Results.mdb");
			File.Copy(Path, file);
			if (change != null)
			{
				using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
				{
					connection.Open();
					new SqliteCommand(change, connection).ExecuteNonQuery();
				}
			}
			return file;
		}

		/// <summary>
		/// Empties the program's process-wide data-source registry (first source per table wins), as
		/// a new host process starts.
		/// </summary>
		public static void ClearDataSources()
		{
			((Hashtable)typeof(SolutionAnalysisDataSrcs).GetField("dataSrcList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		}

		private static string NewTempFolder()
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
