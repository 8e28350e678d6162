/*
 * Plays the MSBuild host for a task under test: each of the four log calls appends the event's
 * text to Messages, so tests can assert on what the task reported. It reports a fixed task-node
 * position and project file, and a request to build another project returns false.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Build.Framework;

namespace Telterex.ModBuddy.Civ5ModBuildTasks.Tests
{
	/// <summary>
	/// The host side of a task: collects the messages it logs.
	/// </summary>
	sealed class FakeBuildEngine : IBuildEngine
	{
		public readonly List<string> Messages = new List<string>();

		public bool ContinueOnError { get { return false; } }
		public int LineNumberOfTaskNode { get { return 0; } }
		public int ColumnNumberOfTaskNode { get { return 0; } }
		public string ProjectFileOfTaskNode { get { return "test.proj"; } }

		public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) { return false; }
		public void LogCustomEvent(CustomBuildEventArgs e) { Messages.Add(e.Message); }
		public void LogErrorEvent(BuildErrorEventArgs e) { Messages.Add(e.Message); }
		public void LogMessageEvent(BuildMessageEventArgs e) { Messages.Add(e.Message); }
		public void LogWarningEvent(BuildWarningEventArgs e) { Messages.Add(e.Message); }
	}
}
