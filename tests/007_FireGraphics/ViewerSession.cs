using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;
using Telterex.Nexus.Tests;
using Xunit;

namespace FireGraphics.Tests
{
	/// <summary>
	/// A launcher shown on the test thread (messages are pumped while waiting) and the "Viewer" category attached
	/// to it, its settings naming bin/GameStandIn.exe and a new asset folder, on a free port. FireGraphics.dll is
	/// loaded from bin/ (kept out of the tests' folder, where the launcher tests would attach it too), so no
	/// signature here names one of its types.
	/// </summary>
	sealed class ViewerSession : IDisposable
	{
		public readonly string AssetPath = Path.Combine(Path.GetTempPath(), "viewer-assets-" + Guid.NewGuid().ToString("N"));
		public readonly NexusLauncher Launcher = new NexusLauncher();
		public readonly INexusCategory Category;
		readonly Form[] m_Forms = Application.OpenForms.Cast<Form>().ToArray();
		readonly VirtualSpace m_Space;

		public static void LoadPlugin()
		{
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new AssemblyName(e.Name).Name == "FireGraphics"
				? Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(StandInSession.StandIn), "FireGraphics.dll")) : null;
		}

		public ViewerSession(bool attach = true)
		{
			Directory.CreateDirectory(AssetPath);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Telterex Games\FireGraphics"))
			{
				key.SetValue("Executable", StandInSession.StandIn);
				key.SetValue("AssetPath", AssetPath);
			}
			Telterex.Tests.Launcher.LauncherTests.AnsweringBoxes(Launcher.Show);
			Context.Add(m_Space = new VirtualSpace(new[] { AssetPath }));
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Category = Plugins.Create(((IPEndPoint)probe.LocalEndpoint).Port);
			probe.Stop();
			Launcher.Categories.Add(Category);
			if (attach)
			{
				try
				{
					Category.OnNexusAttach(Launcher.ContextEventArgs);
					Until(() => Graphics.Initalized);
				}
				catch
				{
					Dispose();
					throw;
				}
			}
		}

		public NexusFramework Nexus
		{
			get { return ((INexusFrameworkProvider)Category).NexusFramework; }
		}

		public IFireGraphics Graphics
		{
			get { return Context.Get<IFireGraphics>(); }
		}

		public Process Viewer
		{
			get
			{
				object game = typeof(NexusFramework).GetField("m_Game", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Nexus);
				return (Process)game.GetType().GetField("m_Process", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
			}
		}

		/// <summary>Pumps messages until condition holds.</summary>
		public static void Until(Func<bool> condition, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.ElapsedMilliseconds < StandInSession.Timeout, "timed out waiting for the viewer, line " + line);
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>Answers each message box with answer, keeping its text, until the returned timer is disposed.</summary>
		public static System.Windows.Forms.Timer AnswerMessageBoxes(DialogResult answer, System.Collections.Generic.List<string> texts)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None && !form.InvokeRequired)
					{
						texts.Add(Field<string>(form, "msgbox_text"));
						form.DialogResult = answer;
					}
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Disposes the forms of this thread opened since before and left open (a 3D view, a module's splash screen),
		/// and takes them out of the Context (the settings form registers itself there and is reused from there).
		/// </summary>
		public static void DisposeFormsOpenedSince(Form[] before)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).Except(before).ToArray())
			{
				form.Dispose();
				Context.Remove(form);
			}
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		public void Dispose()
		{
			Launcher.Close();
			Launcher.Dispose();
			// Lets socket events already on their way to the launcher's thread finish, so no thread is left waiting.
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 500)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			DisposeFormsOpenedSince(m_Forms);
			Context.Remove(m_Space);
			Directory.Delete(AssetPath, true);
		}
	}
}
