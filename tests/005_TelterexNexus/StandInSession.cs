using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telterex.Framework;
using Xunit;

namespace Telterex.Nexus.Tests
{
	/// <summary>Sessions that answer message boxes run alone, so no other test's boxes get mixed with theirs.</summary>
	[CollectionDefinition("GameStandIn", DisableParallelization = true)]
	public class GameStandInCollection { }

	/// <summary>
	/// A NexusFramework that has started bin/ProbeGame.exe (the game stand-in with ProbeMode) on a free loopback port and is connected to it,
	/// with a hidden form as invoke target on its own UI thread. Without launch, only the port and the form are set up.
	/// </summary>
	public sealed class StandInSession : IDisposable
	{
		public static readonly string StandIn = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandInSession).Assembly.CodeBase).LocalPath), "..", "..", "bin", "GameStandIn.exe"));
		public static readonly string ProbeGame = Path.Combine(Path.GetDirectoryName(StandIn), "ProbeGame.exe");
		public const int Timeout = 20000;

		public readonly NexusFramework Nexus = new NexusFramework();
		public Form Target;

		readonly Thread m_Thread;

		public StandInSession(bool launch = true)
		{
			UiThreads.BeforeStart();
			ManualResetEventSlim ready = new ManualResetEventSlim();
			m_Thread = new Thread(() =>
			{
				Target = new Form();
				Target.Handle.ToInt32();
				ready.Set();
				UiThreads.Run(Target);
			});
			m_Thread.IsBackground = true;
			m_Thread.SetApartmentState(ApartmentState.STA);
			m_Thread.Start();
			ready.Wait();

			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Nexus.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			if (!launch)
				return;

			ManualResetEventSlim connected = new ManualResetEventSlim();
			Nexus.ConnectionEstablished += (sender, e) => connected.Set();
			Ui(() => Nexus.Init(ProbeGame, Path.GetDirectoryName(ProbeGame), Target));
			Assert.True(connected.Wait(Timeout), "no connection to " + ProbeGame);
		}

		public void Ui(Action action)
		{
			Target.Invoke(action);
		}

		public T Ui<T>(Func<T> function)
		{
			return (T)Target.Invoke(function);
		}

		/// <summary>Opens a mode and waits for the game's answer; returns the handle and whether it succeeded.</summary>
		public INexusClientHandle Open(Type modeType, out bool success)
		{
			bool created = false;
			ManualResetEventSlim answered = new ManualResetEventSlim();
			INexusClientHandle handle = Ui(() =>
			{
				INexusClientHandle added = Nexus.AddClient(modeType);
				added.ModeCreated += (sender, e) => { created = e.Success; answered.Set(); };
				return added;
			});
			Assert.True(answered.Wait(Timeout), "the game did not answer CreateClient");
			success = created;
			return handle;
		}

		/// <summary>
		/// Answers the next message box shown on the UI thread with answer; the returned box holds its text
		/// once it is answered.
		/// </summary>
		public string[] AnswerNextMessageBox(DialogResult answer)
		{
			string[] text = new string[1];
			Ui(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					{
						if (form.GetType().Name == "MessageBoxForm" && !form.InvokeRequired)
						{
							timer.Dispose();
							text[0] = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
							form.DialogResult = answer;
							return;
						}
					}
				};
				timer.Start();
			});
			return text;
		}

		public void Dispose()
		{
			Ui(() =>
			{
				Nexus.Shutdown();
				Target.Dispose();
			});
			m_Thread.Join();
		}
	}

	/// <summary>
	/// What a test's own UI thread needs under Mono's Windows Forms. Application.ExitThread cannot end a loop that
	/// has no main form (its quit message goes to the thread that first used Windows Forms, ending that thread's
	/// next dialog early), and a thread left pumping races the test thread inside Xlib (SIGSEGV in XFilterEvent).
	/// The Windows Forms synchronization context posts to the thread that created the first control, and the
	/// scripts post their progress through it to the test thread.
	/// </summary>
	public static class UiThreads
	{
		/// <summary>Called on the test thread before it starts another UI thread: makes the first control here.</summary>
		public static void BeforeStart()
		{
			new Control().Dispose();
		}

		/// <summary>Pumps this thread's messages until target is disposed.</summary>
		public static void Run(Control target)
		{
			while (!target.IsDisposed)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}
	}

	/// <summary>The tool side of the stand-in's ProbeMode: keeps what the game sends.</summary>
	public class ProbeMode : INexusMode
	{
		public static ProbeMode Last;

		public INexusClient Client;
		public bool ShutDown;
		public readonly BlockingCollection<object[]> Received = new BlockingCollection<object[]>();

		public void Init(INexusClient client)
		{
			Client = client;
			Last = this;
		}

		public void Shutdown()
		{
			ShutDown = true;
		}

		public object[] Next()
		{
			object[] message;
			Assert.True(Received.TryTake(out message, StandInSession.Timeout), "no message from the game");
			return message;
		}

		[NexusMessage]
		void Values(bool b, int i, uint u, float f, string s) { Received.Add(new object[] { b, i, u, f, s }); }

		[NexusMessage]
		void Words(ushort w, uint d, Color c, int hwnd) { Received.Add(new object[] { w, d, c, hwnd }); }

		[NexusMessage]
		void Floats(Vec3 vector, float[] matrix) { Received.Add(new object[] { vector, matrix }); }

		[NexusMessage]
		void Answer(int n) { Received.Add(new object[] { n }); }
	}
}
