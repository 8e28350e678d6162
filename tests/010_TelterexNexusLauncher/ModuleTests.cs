/*
 * Each test gets its own launcher, shown in the constructor and closed and disposed in Dispose.
 * The tests drive the Script, Exception and Asset browser modules and reach their private controls
 * through LauncherTests.Field. Script files, markers and asset folders carry a new GUID so that
 * runs never collide; most of them are deleted in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Telterex.Framework;
using Telterex.Nexus.Launcher;
using Xunit;

namespace Telterex.Tests.Launcher
{
	[Collection( "Launcher" )]
	public class ModuleTests : IDisposable
	{
		readonly NexusLauncher launcher = new NexusLauncher();

		public ModuleTests()
		{
			LauncherTests.AnsweringBoxes( launcher.Show );
		}

		public void Dispose()
		{
			launcher.Close();
			launcher.Dispose();
		}

		[Fact]
		public void ScriptBrowserListsTheScriptsThatCompileReportsTheOtherAndRunsTheSelectedOne()
		{
			string scripts = Path.Combine( ApplicationHelper.LocalUserCommonAppDataPath, "Scripts" );
			Directory.CreateDirectory( scripts );
			// The Scripts folder is shared, so the id keeps file names, class names and display
			// names unique to this run.
			string id = Guid.NewGuid().ToString( "N" );
			string good = Path.Combine( scripts, "good" + id + ".cs" ), bad = Path.Combine( scripts, "bad" + id + ".cs" );
			string marker = Path.Combine( Path.GetTempPath(), id + ".ran" );
			// The compiled script's DisplayName "Touch <id>" is the text the list shows. Its
			// RunScript writes "ran" to the marker file, which the test reads back as proof that
			// the script ran.
			File.WriteAllText( good, "using System.ComponentModel; [DisplayName(\"Touch " + id + "\")] public class Touch" + id +
				" : Telterex.Nexus.INexusScript, Telterex.Nexus.INexusRunScript { public void RunScript() { System.IO.File.WriteAllText(@\"" + marker + "\", \"ran\"); } public void Dispose() { } }" );
			// "int x = ;" cannot compile, so this file must be reported rather than listed.
			File.WriteAllText( bad, "public class Broken" + id + " { int x = ; }" );
			try
			{
				ScriptBrowserForm created = null;
				// Scripts are compiled while the browser is being built, so construction runs
				// inside AnsweringBoxes to catch the compile error box; the lambda hands the form
				// out through created.
				System.Collections.Generic.List<string> boxes = LauncherTests.AnsweringBoxes( () => created = new ScriptBrowserForm() );
				using ( ScriptBrowserForm browser = created )
				{
					browser.OnClickedModule();
					// The box text must name the failing file right after its prefix.
					Assert.Contains( boxes, text => text.StartsWith( "Script compile error: bad" + id + ".cs" ) );

					ListView list = LauncherTests.Field<ListView>( browser, "listView" );
					ListViewItem item = list.Items.Cast<ListViewItem>().Single( i => i.Text == "Touch " + id );
					item.Selected = true;
					// Clicking the private run button runs the item selected on the line above.
					LauncherTests.Field<ToolStripButton>( browser, "btnRunScript" ).PerformClick();

					Assert.Equal( "ran", File.ReadAllText( marker ) );
				}
			}
			finally
			{
				File.Delete( good );
				File.Delete( bad );
				File.Delete( marker );
			}
		}

		[Fact]
		public void ScriptBrowserHandsValidatorsGroupedByDataNameToTheValidatorSource()
		{
			string id = Guid.NewGuid().ToString( "N" );
			string script = Path.Combine( ApplicationHelper.LocalUserCommonAppDataPath, "Scripts", "validators" + id + ".cs" );
			Directory.CreateDirectory( Path.GetDirectoryName( script ) );
			// V implements both interfaces, and the three subclasses differ only in DataName;
			// MeshA and MeshB share one name, so two groups are expected.
			File.WriteAllText( script, "using Telterex.Framework; using Telterex.Nexus;" +
				" public class V : INexusScript, IValidator { public void Dispose() { } public bool Enabled { get; set; } public void Evaluate( IValidationResults r ) { } public void Inspect( IValidationResults r, object c ) { } }" +
				" [DataName(\"Mesh" + id + "\")] public class MeshA : V { } [DataName(\"Mesh" + id + "\")] public class MeshB : V { } [DataName(\"Anim" + id + "\")] public class AnimA : V { }" );
			try
			{
				using ( new ScriptBrowserForm() )
				{
					// Only the names ending in this run's id are kept. Each entry maps to the
					// names of its types, sorted and joined, such as "MeshA,MeshB".
					var entries = Context.Get<IValidatorSource>().Entries.Where( e => e.Name.EndsWith( id ) ).ToDictionary( e => e.Name, e => string.Join( ",", e.Types.Select( t => t.Name ).OrderBy( n => n ) ) );
					Assert.Equal( "MeshA,MeshB", entries["Mesh" + id] );
					Assert.Equal( "AnimA", entries["Anim" + id] );
					// A count of 2 rather than 3 shows that the two Mesh types were merged into a
					// single entry.
					Assert.Equal( 2, entries.Count );
				}
			}
			finally
			{
				File.Delete( script );
			}
		}

		[Fact]
		public void ExceptionBrowserShowsErrorsRaisedWhileItIsOpen()
		{
			using ( ExceptionBrowserForm browser = new ExceptionBrowserForm() )
			{
				browser.OnClickedModule();
				// Both errors are raised inside AnsweringBoxes, so each box they show is answered
				// and its text recorded.
				System.Collections.Generic.List<string> boxes = LauncherTests.AnsweringBoxes( () =>
				{
					ErrorHandling.Error( new InvalidOperationException( "bang" ), "raised on purpose", ErrorLevel.Warning );
					ErrorHandling.Error( new InvalidOperationException( "boom" ), "raised on purpose", ErrorLevel.Warning );
				} );

				// Each error above Info shows its box, the second too.
				Assert.Equal( 2, boxes.Count( text => text.StartsWith( "raised on purpose" ) ) );

				ListViewItem top = LauncherTests.Field<ExceptionLogControl>( browser, "exceptionLogControl" ).Items[0];
				// SubItems[1] holds the level and SubItems[2] the message of the top row.
				Assert.Equal( new[] { "Warning", "raised on purpose" }, new[] { top.SubItems[1].Text, top.SubItems[2].Text } );
			}
		}

		[Fact]
		public void AssetBrowserListsTheFilesUnderTheAssetPathsAndOpensTheChosenOne()
		{
			// Two files are created, knight.testasset under Units and readme.txt at the root; the
			// count of 2 checked below means the list includes the .txt file too.
			string root = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( Path.Combine( root, "Units" ) );
			File.WriteAllText( Path.Combine( root, "Units", "knight.testasset" ), "" );
			File.WriteAllText( Path.Combine( root, "readme.txt" ), "" );
			// Uses the same per-game key layout that LauncherTests uses for Civilization5, so
			// Startup("TestGame") picks up root as the single asset path.
			using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( @"Software\Telterex\TestGame" ) )
				key.SetValue( "AssetPaths", root );
			Available.Startup( "TestGame" );
			Context.Get<IAssetManager>().Factory.Add( new Maker<TestAssetEditor>() );

			using ( AssetBrowserForm browser = new AssetBrowserForm() )
			{
				browser.OnClickedModule();
				ListView list = LauncherTests.Field<ListView>( browser, "listView" );
				Assert.Equal( 2, list.Items.Count );

				// The upper-case filter still matches knight.testasset, so exactly one row must
				// remain.
				LauncherTests.Field<TextBox>( browser, "txtFilter" ).Text = "KNIGHT";
				// Column 2 holds the source-control status, which here is the state of a file that
				// no repository tracks.
				Assert.Equal( "Not under source control", list.Items.Cast<ListViewItem>().Single().SubItems[2].Text );
				list.Items[0].Selected = true;
				browser.LaunchSelectedAsset();

				Assert.Contains( Path.Combine( root, "Units", "knight.testasset" ), TestAssetEditor.Opened );
			}
			Directory.Delete( root, true );
		}
	}
}
