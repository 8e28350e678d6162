/*
 * Checks, through the shared WorldBuilder session fixture, that start-up filled the mod with the
 * game's terrain, unit and name data and then landed on the build screen with the map given on the
 * command line.
 */
using System.Linq;
using WorldBuilderEngine;
using Xunit;

namespace WorldBuilder.Tests
{
	[Collection("WorldBuilder")]
	public class StartUpTests
	{
		readonly WorldBuilderSession m_Session;

		public StartUpTests(WorldBuilderSession session)
		{
			m_Session = session;
		}

		[Fact]
		public void StartUpFillsTheModFromTheGameAndOpensTheCommandLineMap()
		{
			Mod mod = m_Session.Ui(() => Program.Mod);
			Assert.Equal(new[] { "Grassland", "Plains", "Desert", "Snow", "Coast", "Ocean", "Tundra" }, mod.TerrainTypes.Select(t => t.Name));
			Assert.Equal(4u, mod.Coast);
			Assert.Equal(8u, mod.MaxPlayers);
			Assert.Contains("Barbarian Warrior", mod.UnitTypes.Select(u => u.Name));
			Assert.Equal("CITY_HARBOR_TOWN", mod.GetLocName("Harbor Town"));
			// StartupScreen and StartupMap are captured by the session right after the loading
			// screen is left, so later changes cannot affect this check.
			Assert.Same(m_Session.Ui(() => UI.BuildScreen), m_Session.StartupScreen);
			Assert.Equal(m_Session.CommandLineMap, m_Session.StartupMap);
		}
	}
}
