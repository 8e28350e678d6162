using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WorldBuilderEngine;
using Xunit;

namespace WorldBuilder.Tests
{
	[CollectionDefinition("WorldBuilder")]
	public class WorldBuilderCollection : ICollectionFixture<WorldBuilderSession>
	{
	}

	/// <summary>
	/// WorldBuilder started as MainForm_Shown starts it, on its own UI thread, with the game path
	/// pointing at bin/GameStandIn.exe (port 4320) and one map on the command line. Only the WPF main
	/// menu (it cannot be built under Mono: UI.MainMenuScreen stays null) and MainForm_Load's caption
	/// are left out. Message boxes are answered No where offered (or NextAnswer), else OK; their texts are kept in Boxes.
	/// </summary>
	public sealed class WorldBuilderSession : IDisposable
	{
		public const int Timeout = 30000;
		static readonly string Bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(WorldBuilderSession).Assembly.Location), "..", "..", "bin"));

		public readonly string Folder = Path.Combine(Path.GetTempPath(), "WorldBuilderTests_" + Guid.NewGuid().ToString("N"));
		public readonly string CommandLineMap;
		public readonly List<string> Boxes = new List<string>();
		/// <summary>When set, the next file dialog shown saves under this path (empty: it is cancelled).</summary>
		public string SaveAsName;
		/// <summary>When set, the answer to the next box that offers No.</summary>
		public DialogResult? NextAnswer;
		public Control StartupScreen;
		public string StartupMap;
		Form m_Target;
		readonly Thread m_UiThread;

		public WorldBuilderSession()
		{
			Directory.CreateDirectory(Folder);
			CommandLineMap = Path.Combine(Folder, "FromCommandLine.Civ5Map");
			Map map = new Map(new Mod());
			map.GenerateBlankMap(24, 20);
			map.Save(CommandLineMap, false);

			Telterex.Nexus.Tests.UiThreads.BeforeStart();
			ManualResetEventSlim ready = new ManualResetEventSlim();
			m_UiThread = new Thread(() =>
			{
				m_Target = new Form();
				m_Target.Handle.ToInt32();
				AnswerMessageBoxes();
				ready.Set();
				Telterex.Nexus.Tests.UiThreads.Run(m_Target);
			});
			m_UiThread.IsBackground = true;
			m_UiThread.SetApartmentState(ApartmentState.STA);
			m_UiThread.Start();
			ready.Wait();

			try
			{
				Start();
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		void Start()
		{
			Ui(() =>
			{
				typeof(Program).GetField("m_sGamePath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(Bin, "GameStandIn.exe"));
				typeof(Program).GetProperty("CommandLineFileArgument").SetValue(null, new List<string> { CommandLineMap });
				UI.MainForm = new MainForm();
				// The caption reads the entry assembly's version, and the test host is no WorldBuilder.exe.
				UI.MainForm.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), UI.MainForm, "MainForm_Load");
				UI.MainForm.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), UI.MainForm, "MainForm_Shown");
				UI.MainForm.Show();

				// MainForm_Shown from here on, without UI.Init's MainMenuScreen.
				UI.LoadingModInfoScreen = new LoadingModInfoScreen();
				UI.MainForm.Screen = UI.LoadingModInfoScreen;
				Program.Mod = new Mod();
				Program.InitNexusFramework();
				Program.InitEngine();
				UI.GenerateMapScreen = new GenerateMapScreen();
				UI.BuildScreen = new BuildScreen();
				UI.ModScreen = new ModScreen();
				UI.MapEditor = new MapEditorUI();
				UI.TeamEditor = new TeamEditorForm();
				UI.GenerateMapScreen.OnMapAccepted += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), UI.MainForm, "OnMapAccepted");
				Program.CivIVMapLoader = new CivIVWorldBuilderMapLoader();
			});
			WaitFor(() => UI.MainForm.Screen != UI.LoadingModInfoScreen);
			Ui(() =>
			{
				StartupScreen = UI.MainForm.Screen;
				StartupMap = UI.MapEditor.ActiveMapFileName;
			});
		}

		public void Ui(Action action)
		{
			m_Target.Invoke(action);
		}

		public T Ui<T>(Func<T> function)
		{
			return (T)m_Target.Invoke(function);
		}

		/// <summary>Waits, with the UI thread running, until condition (checked on it) holds.</summary>
		public void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddMilliseconds(Timeout);
			while (!Ui(condition))
			{
				Assert.True(DateTime.Now < end, "timed out waiting for the program; boxes: " + string.Join(" | ", Boxes)
					+ "; errors: " + string.Join(" | ", Telterex.Framework.ErrorHandling.Log.ToArray().Select(entry => entry.Details)));
				Thread.Sleep(50);
			}
		}

		public static object Get(object target, string field)
		{
			return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>Calls a control's event handler as its control calls it.</summary>
		public static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
		}

		void AnswerMessageBoxes()
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (form.GetType().Name == "DialogForm" && form.Visible && SaveAsName != null && !form.InvokeRequired)
					{
						// A save dialog: type the name into its file name box and press Save.
						List<Control> controls = new List<Control> { form };
						for (int i = 0; i < controls.Count; i++)
							controls.AddRange(controls[i].Controls.Cast<Control>());
						controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = SaveAsName;
						controls.OfType<Button>().First(b => b.Text == (SaveAsName.Length > 0 ? "Save" : "Cancel")).PerformClick();
						SaveAsName = null;
						return;
					}
					if (form.GetType().Name == "MessageBoxForm" && form.Visible && !form.InvokeRequired)
					{
						Type type = form.GetType();
						lock (Boxes)
							Boxes.Add((string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
						MessageBoxButtons buttons = (MessageBoxButtons)type.GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
						form.DialogResult = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? NextAnswer ?? DialogResult.No : DialogResult.OK;
						if (form.DialogResult != DialogResult.OK)
							NextAnswer = null;
						return;
					}
				}
			};
			timer.Start();
		}

		public void Dispose()
		{
			Ui(() =>
			{
				if (Program.NexusFramework != null)
					Program.NexusFramework.Shutdown();
				UI.MainForm?.Dispose();
				m_Target.Dispose();
			});
			m_UiThread.Join();
			Directory.Delete(Folder, true);
		}
	}
}
