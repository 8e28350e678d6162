using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FireGraphics.Tests;
using Microsoft.Win32;
using Civ5NexusModes.LandmarksEditor;
using Telterex.Framework;
using Telterex.Nexus.Launcher;
using Telterex.Nexus.Tests;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// Tests in one xUnit collection do not run in parallel, which matters here because the
	/// launcher, Context and registry key are shared.
	/// </summary>
	[Collection("Launcher")]
	public sealed class Civ5CategoryTests : System.IDisposable
	{
		readonly GameSession m_Session = new GameSession();
		readonly List<string> m_Texts = new List<string>();
		/// <summary>
		/// Not readonly, because one test replaces it with a Yes answerer, and Dispose disposes
		/// whichever one is current.
		/// </summary>
		Timer m_Answerer;

		public Civ5CategoryTests()
		{
			// A restart prompt that no test expects is answered No and kept in m_Texts.
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.No, m_Texts);
		}

		public void Dispose()
		{
			m_Session.Dispose();
			m_Answerer.Dispose();
		}

		[Fact]
		public void AttachStartsTheGameBuildOnItsPortAndTheTabOffersItsModules()
		{
			Assert.Equal(" -Nexus " + m_Session.Nexus.Port, m_Session.Game.StartInfo.Arguments);
			Assert.Equal(new[] { "Landmark Editor", "Unit Viewer", "Restart Game", "Options" }, m_Session.Category.ModuleFactory.Select(maker => ((INexusModule)maker.Make()).Button.Text));
			Assert.True(m_Session.Module(typeof(Civ5RestartGame)).Button.Enabled);
		}

		[Fact]
		public void RestartGameStartsANewGame()
		{
			// The process Id tells the new game from the old one.
			int first = m_Session.Game.Id;

			m_Session.Module(typeof(Civ5RestartGame)).OnClickedModule();

			ViewerSession.Until(() => m_Session.Nexus.GameConnected && m_Session.Game.Id != first);
			Assert.Empty(m_Texts);
		}

		[Fact]
		public void AKilledGameBringsTheRestartPromptAndYesStartsItAgain()
		{
			int first = m_Session.Game.Id;
			// The No answerer is disposed first so that only the Yes answerer handles the prompt.
			m_Answerer.Dispose();
			m_Answerer = ViewerSession.AnswerMessageBoxes(DialogResult.Yes, m_Texts);

			m_Session.Game.Kill();

			ViewerSession.Until(() => m_Texts.Count > 0);
			// The lost link and the exit race; either prompt offers the restart.
			Assert.Contains("restart", m_Texts[0]);
			ViewerSession.Until(() => m_Session.Nexus.GameConnected && m_Session.Game.Id != first);
			Assert.Single(m_Texts);
		}

		[Fact]
		public void OptionsShowsTheSettingsWhereAChangedGameBuildRestartsTheGame()
		{
			int first = m_Session.Game.Id;
			// The "." segment makes the string differ from StandIn while naming the same file, so
			// the setting counts as changed and the game still starts.
			string build = Path.Combine(Path.GetDirectoryName(StandInSession.StandIn), ".", "GameStandIn.exe");

			m_Session.Module(typeof(Civ5Options)).OnClickedModule();

			PropertyGrid grid = ViewerSession.Field<PropertyGrid>(Context.Get<NexusSettingsForm>(), "propertyGridEx");
			Civ5Settings settings = (Civ5Settings)grid.SelectedObject;
			GridItem item = grid.SelectedGridItem;
			Assert.Equal("GameBuild", item.PropertyDescriptor.Name);
			item.PropertyDescriptor.SetValue(settings, build);
			// Raises the grid's protected OnPropertyValueChanged with StandIn as the old value, as
			// an edit in the grid would.
			typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(item, StandInSession.StandIn) });

			ViewerSession.Until(() => m_Session.Nexus.GameConnected && m_Session.Game.Id != first);
			Assert.Equal(build, m_Session.Nexus.GameBuild);
			Assert.Empty(m_Texts);
		}

		[Fact]
		public void ClosingTheLauncherShutsTheGameDownAndKeepsTheGameBuild()
		{
			Process game = m_Session.Game;
			// The value is deleted first so that reading it afterwards shows the close wrote it
			// back. GameSession set it, so the delete finds it.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Telterex\Civilization5", true))
				key.DeleteValue("GameBuild");

			m_Session.Launcher.Close();

			Assert.True(game.WaitForExit(StandInSession.Timeout));
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Telterex\Civilization5"))
				Assert.Equal(StandInSession.StandIn, key.GetValue("GameBuild"));
		}
	}

	[Collection("Launcher")]
	public sealed class Civ5CategoryWithoutAGameBuildTests : System.IDisposable
	{
		readonly GameSession m_Session = new GameSession(false, false);

		public void Dispose()
		{
			m_Session.Dispose();
		}

		[Fact]
		public void AttachFindsNoStoreInstallAndAsksForTheGameBuildWithAFileDialog()
		{
			List<string> texts = new List<string>();
			List<string> dialogs = new List<string>();
			using (ViewerSession.AnswerMessageBoxes(DialogResult.OK, texts))
			using (Timer cancel = new Timer { Interval = 50 })
			{
				cancel.Tick += (sender, e) =>
				{
					// Cancels every visible modal form other than a message box and records its
					// title. The message boxes are answered OK by AnswerMessageBoxes.
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && f.GetType().Name != "MessageBoxForm").ToArray())
					{
						dialogs.Add(form.Text);
						form.DialogResult = DialogResult.Cancel;
					}
				};
				cancel.Start();

				// Attach is called here because this session did not attach, and it returns once
				// both dialogs have been dealt with.
				m_Session.Category.OnNexusAttach(m_Session.Launcher.ContextEventArgs);
			}

			Assert.Equal(new[] { "Civ 5 Game Build" }, dialogs);
			Assert.Equal(new[] { "Welcome to Nexus!  You'll need to select a Civ 5 executable to get started.", "Civ 5 Nexus features will not work without a game build." }, texts);
			Assert.False(m_Session.Nexus.GameRunning);
		}
	}
}
