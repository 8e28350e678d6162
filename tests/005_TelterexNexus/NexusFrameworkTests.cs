/*
 * Exercises NexusFramework against the game process the session starts: the connection itself,
 * opening and removing client modes, sending messages with each argument type, the game ending,
 * and a mode the game refuses. Every test gets a new session that is disposed afterwards. Calls
 * into the framework and its controls go through m_Session.Ui so that they run on the session's UI
 * thread.
 */
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telterex.Framework;
using Xunit;

namespace Telterex.Nexus.Tests
{
	[Collection("GameStandIn")]
	public sealed class NexusFrameworkTests : System.IDisposable
	{
		readonly StandInSession m_Session = new StandInSession();

		public void Dispose()
		{
			m_Session.Dispose();
		}

		[Fact]
		public void InitLaunchesTheGameAndConnects()
		{
			Assert.True(m_Session.Nexus.GameConnected);
		}

		[Fact]
		public void AddClientOpensTheModeWithTheGamesTable()
		{
			bool success;
			INexusClientHandle handle = m_Session.Open(typeof(ProbeMode), out success);

			Assert.True(success);
			INexusClient client = ((ProbeMode)handle.Mode).Client;
			Assert.True(client.HasMessage("Values") && client.HasMessage("Answer"));
			Assert.False(client.HasMessage("Missing"));
		}

		[Fact]
		public void EveryArgumentTypeTravelsBothWays()
		{
			bool success;
			ProbeMode mode = (ProbeMode)m_Session.Open(typeof(ProbeMode), out success).Mode;
			// The view's handle is created here on the UI thread so that it exists when the view
			// is sent and when it is compared afterwards.
			NexusView view = m_Session.Ui(() => { NexusView created = new NexusView(); created.Handle.ToInt32(); return created; });
			Color color = Color.FromArgb(10, 20, 30, 40);

			m_Session.Ui(() => mode.Client.SendMessage("Values", true, -7, 7u, 1.5f, "abc"));
			Assert.Equal(new object[] { true, -7, 7u, 1.5f, "abc" }, mode.Next());

			m_Session.Ui(() => mode.Client.SendMessage("Words", (ushort)65535, 4000000000u, color, view));
			object[] words = mode.Next();
			// A Color and a view come back as a Color and a handle number, so they are compared
			// through ToArgb and view.Handle.ToInt32.
			Assert.Equal(new object[] { (ushort)65535, 4000000000u, color.ToArgb(), m_Session.Ui(() => view.Handle.ToInt32()) },
				new[] { words[0], words[1], ((Color)words[2]).ToArgb(), words[3] });

			// A three-element float array comes back as a Vec3, and the 2×2 array comes back as
			// its four values in row order.
			m_Session.Ui(() => mode.Client.SendMessage("Floats", new float[] { 1, 2, 3 }, new float[,] { { 4, 5 }, { 6, 7 } }));
			object[] floats = mode.Next();
			Assert.Equal(new Vec3(1, 2, 3), floats[0]);
			Assert.Equal(new float[] { 4, 5, 6, 7 }, floats[1]);
		}

		[Fact]
		public void RemoveClientShutsTheModeDownAndTheLinkGoesOn()
		{
			bool success;
			INexusClientHandle handle = m_Session.Open(typeof(ProbeMode), out success);
			ProbeMode mode = (ProbeMode)handle.Mode;

			m_Session.Ui(() => m_Session.Nexus.RemoveClient(handle));

			Assert.True(mode.ShutDown);
			Assert.False(handle.Valid);
			// After removal, a newly opened mode still exchanges a message, which shows that the
			// link outlived the removed client.
			ProbeMode next = (ProbeMode)m_Session.Open(typeof(ProbeMode), out success).Mode;
			m_Session.Ui(() => next.Client.SendMessage("Answer", 5));
			Assert.Equal(new object[] { 5 }, next.Next());
		}

		[Fact]
		public void GameEndingRaisesGameCrashed()
		{
			ManualResetEventSlim crashed = new ManualResetEventSlim();
			m_Session.Nexus.GameCrashed += (sender, e) => crashed.Set();
			// The game is reached through the private m_Game and m_Process fields and killed so
			// that it ends abruptly.
			object game = typeof(NexusFramework).GetField("m_Game", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_Session.Nexus);

			((Process)game.GetType().GetField("m_Process", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game)).Kill();

			Assert.True(crashed.Wait(StandInSession.Timeout));
			Assert.False(m_Session.Nexus.Connected);
		}

		[Fact]
		public void AModeTheGameRefusesShowsItsReason()
		{
			// The answer is set before Open so that the message box raised by the refusal gets
			// answered; text[0] then holds that box's text.
			string[] text = m_Session.AnswerNextMessageBox(DialogResult.OK);
			bool success;

			INexusClientHandle handle = m_Session.Open(typeof(UnknownMode), out success);

			Assert.False(success);
			Assert.False(m_Session.Ui(() => handle.Valid));
			Assert.Equal("Mode failed to create:\nThe game has no mode UnknownMode.", text[0]);
		}

		/// <summary>
		/// A mode the game has no entry for, with empty Init and Shutdown.
		/// </summary>
		class UnknownMode : INexusMode
		{
			public void Init(INexusClient client) { }
			public void Shutdown() { }
		}
	}
}
