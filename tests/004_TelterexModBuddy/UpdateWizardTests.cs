/*
 * Drives the ModBuddy update wizard's tasks against a private registry store and temp folders,
 * checking that a task is listed while its work is pending and is no longer listed once that work
 * is done. The static constructor redirects Mono's machine registry before the tests touch
 * Registry. Listed creates a fresh wizard for each call, so its task list reflects the registry
 * and files as they stand at that moment. Each test gets its own temp folder, which Dispose
 * removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Telterex.ModBuddy.Updater.Tests
{
	/// <summary>
	/// Mono's machine registry store (HKLM, HKCR) is pointed at a temp folder before its first use.
	/// </summary>
	public sealed class UpdateWizardTests : IDisposable
	{
		static readonly string s_Registry = Path.Combine(Path.GetTempPath(), "modbuddy-registry-" + Guid.NewGuid().ToString("N"));
		static readonly string s_Folder = Path.GetDirectoryName(typeof(UpdateWizard).Assembly.Location);

		readonly string m_Temp = Path.Combine(Path.GetTempPath(), "modbuddy-" + Guid.NewGuid().ToString("N"));

		static UpdateWizardTests()
		{
			// An existing MONO_REGISTRY_PATH is kept; otherwise it is set here, in the static
			// constructor, so it is in place before the first registry access.
			if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
			{
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", s_Registry);
			}
		}

		public void Dispose()
		{
			if (Directory.Exists(m_Temp))
			{
				Directory.Delete(m_Temp, true);
			}
		}

		/// <summary>
		/// Returns null when no task of that name is listed, and throws if two tasks share the
		/// name; the wizard is disposed before the task is returned.
		/// </summary>
		static IUpdateWizardTask Listed(string name)
		{
			using (UpdateWizard wizard = UpdateWizard.Create())
			{
				return wizard.Tasks.SingleOrDefault(task => task.Name == name);
			}
		}

		[Fact]
		public void FinishingWritesTheFileAssociationsAndAfterwardsNothingIsLeftToDo()
		{
			using (UpdateWizard wizard = UpdateWizard.Create())
			{
				Assert.Contains(wizard.Tasks, task => task.Name == "Associate Common Files");
				// Clicking the accept button runs the listed tasks, and the wizard reports each
				// result as "name - Done" in its list box.
				wizard.Show();
				((Button)wizard.AcceptButton).PerformClick();

				ListBox results = (ListBox)wizard.Controls.Find("list", true).Single();
				Assert.Contains("Associate Common Files - Done", results.Items.Cast<string>());
			}

			// The associations are read back from the redirected HKCR store; the final Listed call
			// builds a new wizard to show that the task is gone.
			string command = (string)Registry.ClassesRoot.OpenSubKey(@"Civ5Proj\shell\open\command").GetValue(string.Empty);
			Assert.Equal("\"" + Path.Combine(s_Folder, "ModBuddy.exe") + "\" \"%1\"", command);
			Assert.Equal("Civ5Sln", Registry.ClassesRoot.OpenSubKey(".Civ5Sln").GetValue(string.Empty));
			Assert.Null(Listed("Associate Common Files"));
		}

		[Fact]
		public void RegisteringIsListedWhileStubExePathDiffersFromTheFolderOfTheTemplate()
		{
			// The path the task itself builds; under Mono without MONO_IOMAP a backslash is part of a file name.
			string template = s_Folder + @"\ModBuddy.reg";
			// The template is created, and later deleted, only when it is not already there, so an
			// existing file is left as it was.
			bool made = !File.Exists(template);
			if (made)
			{
				File.WriteAllText(template, "$RootFolder$");
			}
			try
			{
				Assert.NotNull(Listed("Register ModBuddy as VS Shell"));

				// Once StubExePath names ModBuddy.exe in the template's folder, the register task
				// must drop out of a newly built wizard's list.
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\AppEnv\10.0\Apps\ModBuddy_1.0"))
				{
					key.SetValue("StubExePath", s_Folder + @"\ModBuddy.exe");
				}
				Assert.Null(Listed("Register ModBuddy as VS Shell"));
			}
			finally
			{
				if (made)
				{
					File.Delete(template);
				}
			}
		}

		[Fact]
		public void UpdatingCopiesChangedBuildFilesOnce()
		{
			// The wizard finds the Build folder from the program's command line, which here is the
			// test host's; so the task gets its two folders set directly.
			Type type = typeof(UpdateWizard).Assembly.GetType("Telterex.ModBuddy.Tasks.UpdateMSBuildFilesTask");
			// Each call creates a new task through its non-public constructor and sets both
			// folders, so the second instance checks again against the files the first one copied.
			Func<IUpdateWizardTask> create = () =>
			{
				IUpdateWizardTask made = (IUpdateWizardTask)Activator.CreateInstance(type, true);
				type.GetField("localBuildPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(made, Path.Combine(m_Temp, "Build"));
				type.GetField("msBuildPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(made, Path.Combine(m_Temp, "MSBuild") + Path.DirectorySeparatorChar);
				return made;
			};
			Directory.CreateDirectory(Path.Combine(m_Temp, "Build"));
			File.WriteAllText(Path.Combine(m_Temp, "Build", "Civ5Mod.targets"), "<Project />");

			IUpdateWizardTask task = create();
			Assert.True(task.ShouldExecute);
			Assert.True(task.ExecuteTask());

			Assert.Equal("<Project />", File.ReadAllText(Path.Combine(m_Temp, "MSBuild", "Civ5Mod.targets")));
			// The targets file now sits in MSBuild with the same content, so a fresh task has
			// nothing left to copy.
			Assert.False(create().ShouldExecute);
		}
	}
}
