using System.Threading;
using System.Windows.Forms;
using Telterex.Nexus.Tests;
using Xunit;

namespace Telterex.Nexus.Launcher.Tests
{
	[Collection("GameStandIn")]
	public sealed class MessageBoxNexusUtilityTests : System.IDisposable
	{
		readonly StandInSession m_Session = new StandInSession();

		public void Dispose()
		{
			m_Session.Dispose();
		}

		[Fact]
		public void AYesInTheGamesMessageBoxCallsTheGameBack()
		{
			// Reset so that the wait below sees only the mode started by this test.
			ProbeMode.Last = null;
			GameCategory category = new GameCategory { NexusFramework = m_Session.Nexus };
			m_Session.Ui(() => new ProbeModule { Category = category }.OnClickedModule());
			Assert.True(SpinWait.SpinUntil(() => ProbeMode.Last != null, StandInSession.Timeout));
			string[] text = m_Session.AnswerNextMessageBox(DialogResult.Yes);

			m_Session.Ui(() => ProbeMode.Last.Client.SendMessage("Ask", "Proceed?"));

			// The callback carries one value, the length of the question: 8 for "Proceed?".
			Assert.Equal(new object[] { "Proceed?".Length }, ProbeMode.Last.Next());
			Assert.Equal("Proceed?", text[0]);
		}

		class ProbeModule : NexusModeModule
		{
			public ProbeModule() : base(typeof(ProbeMode)) { }
		}

		[DisableCategory] // the launcher tests find the categories in this assembly
		class GameCategory : INexusCategory, INexusFrameworkProvider
		{
			public NexusFramework NexusFramework { get; set; }
			public ModuleFactory ModuleFactory { get { return null; } }
			public void OnNexusAttach(NexusContextEventArgs e) { }
			public void OnNexusDetach() { }
		}
	}
}
