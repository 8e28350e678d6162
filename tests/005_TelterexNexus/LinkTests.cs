/*
 * Checks that the Nexus link keeps waiting for a game on its port, connects once one listens,
 * raises ConnectionLost when that connection is reset, and then connects again to the same
 * listener.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Telterex.Nexus.Tests
{
	public sealed class LinkTests : System.IDisposable
	{
		readonly StandInSession m_Session = new StandInSession(false);

		public void Dispose()
		{
			m_Session.Dispose();
		}

		[Fact]
		public void TheLinkWaitsForTheGameAndReconnectsAfterAReset()
		{
			SemaphoreSlim established = new SemaphoreSlim(0);
			ManualResetEventSlim lost = new ManualResetEventSlim();
			m_Session.Nexus.ConnectionEstablished += (sender, e) => established.Release();
			m_Session.Nexus.ConnectionLost += (sender, e) => lost.Set();
			m_Session.Ui(() => m_Session.Nexus.Init(m_Session.Target));
			// Init returns before any listener exists, and this one-second pause means the link
			// has to keep retrying until the port opens.
			Thread.Sleep(1000);
			TcpListener game = new TcpListener(IPAddress.Loopback, m_Session.Nexus.Port);
			game.Start();
			Socket first = game.AcceptSocket();
			Assert.True(established.Wait(StandInSession.Timeout));

			// Lingering on with a zero timeout makes Close reset the connection instead of
			// shutting it down normally.
			first.LingerState = new LingerOption(true, 0);
			first.Close();

			Assert.True(lost.Wait(StandInSession.Timeout));
			game.AcceptSocket().Close();
			Assert.True(established.Wait(StandInSession.Timeout));
			game.Stop();
		}
	}
}
