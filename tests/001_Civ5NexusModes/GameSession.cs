using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using FireGraphics.Tests;
using Microsoft.Win32;
using Telterex.Framework;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;
using Telterex.Nexus.Tests;

namespace Civ5NexusModes.Tests
{
	/// <summary>
	/// A launcher shown on the test thread and the game category "Civilization 5" added to it, on a free port,
	/// its GameBuild naming bin/GameStandIn.exe (or unset), and a new asset folder holding the sample landmark file
	/// as the virtual space. Civ5NexusModes.dll is loaded from bin/ as FireGraphics.dll is (see ViewerSession).
	/// </summary>
	sealed class GameSession : IDisposable
	{
		public static readonly string Sample = Path.Combine(Path.GetDirectoryName(new Uri(typeof(GameSession).Assembly.CodeBase).LocalPath), "..", "001_Civ5NexusModes", "Data", "Civ5ArtDefines_Landmarks.xml");
		public readonly string AssetPath = Path.Combine(Path.GetTempPath(), "civ5-assets-" + Guid.NewGuid().ToString("N"));
		public readonly NexusLauncher Launcher = new NexusLauncher();
		public readonly INexusCategory Category;
		readonly Form[] m_Forms = Application.OpenForms.Cast<Form>().ToArray();
		readonly VirtualSpace m_Space;

		public GameSession(bool attach = true, bool gameBuild = true)
		{
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new AssemblyName(e.Name).Name == "Civ5NexusModes"
				? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(StandInSession.StandIn), "Civ5NexusModes.dll")) : null;
			Directory.CreateDirectory(Path.Combine(AssetPath, "Buildings"));
			File.Copy(Sample, LandmarkFile);
			File.WriteAllText(Path.Combine(AssetPath, "wheat.fxsxml"), "");
			File.WriteAllText(Path.Combine(AssetPath, "mine.fxsxml"), "");
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Telterex\Civilization5"))
			{
				if (gameBuild)
					key.SetValue("GameBuild", StandInSession.StandIn);
				else
					key.DeleteValue("GameBuild", false);
			}
			Telterex.Tests.Launcher.LauncherTests.AnsweringBoxes(Launcher.Show);
			Context.Add(m_Space = new VirtualSpace(AssetPath));
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Category = Plugins.Create(((IPEndPoint)probe.LocalEndpoint).Port);
			probe.Stop();
			Launcher.Categories.Add(Category);
			if (attach)
			{
				Category.OnNexusAttach(Launcher.ContextEventArgs);
				ViewerSession.Until(() => Nexus.GameConnected);
			}
		}

		public string LandmarkFile
		{
			get { return Path.Combine(AssetPath, "Buildings", "Civ5ArtDefines_Landmarks.xml"); }
		}

		public NexusFramework Nexus
		{
			get { return ((INexusFrameworkProvider)Category).NexusFramework; }
		}

		public System.Diagnostics.Process Game
		{
			get { return ViewerSession.Field<System.Diagnostics.Process>(ViewerSession.Field<object>(Nexus, "m_Game"), "m_Process"); }
		}

		public INexusModule Module(Type type)
		{
			return (INexusModule)Category.ModuleFactory.Single(maker => maker.Type == type).Make();
		}

		public void Dispose()
		{
			// An editor left modified asks whether to save when the launcher closes.
			using (ViewerSession.AnswerMessageBoxes(DialogResult.No, new List<string>()))
				Launcher.Close();
			Launcher.Dispose();
			// Lets socket events already on their way to the launcher's thread finish, so no thread is left waiting.
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 500)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			ViewerSession.DisposeFormsOpenedSince(m_Forms);
			Context.Remove(m_Space);
			Directory.Delete(AssetPath, true);
		}
	}
}
