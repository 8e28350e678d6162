/*
 * Tests the launcher's start-up against the plug-ins in TestPlugins, using AnsweringBoxes so that
 * message boxes shown during Show don't block the test thread. All classes in the "Launcher"
 * collection run one after another, since they share the Context, registry values under HKCU and
 * ErrorHandling.Log. Each test closes its launcher inside a using block, so it is disposed as
 * well.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Telterex.Framework;
using Telterex.Nexus.Launcher;
using Xunit;

namespace Telterex.Tests.Launcher
{
	/// <summary>
	/// DisableParallelization keeps this collection from running at the same time as any other
	/// collection.
	/// </summary>
	[CollectionDefinition( "Launcher", DisableParallelization = true )]
	public class LauncherCollection { }

	[Collection( "Launcher" )]
	public class LauncherTests
	{
		/// <summary>
		/// Reads a private instance field by reflection; a wrong name makes GetField return null,
		/// so the call then throws NullReferenceException.
		/// </summary>
		internal static T Field<T>( object o, string name )
		{
			return (T)o.GetType().GetField( name, BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( o );
		}

		/// <summary>
		/// Runs action, answering with OK each message box it shows on this thread (a launcher's start shows one:
		/// the test host's command line names no asset); returns their texts.
		/// </summary>
		internal static System.Collections.Generic.List<string> AnsweringBoxes( Action action )
		{
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
			// The returned WinForms timer ticks only while messages are pumped, as they are inside
			// a message box's modal loop during action; disposing it stops the answering once
			// action returns.
			using ( FireGraphics.Tests.ViewerSession.AnswerMessageBoxes( DialogResult.OK, texts ) )
				action();
			return texts;
		}

		[Fact]
		public void LoadShowsEnabledCategoriesAsTabsWithButtonsSortedByText()
		{
			using ( NexusLauncher launcher = new NexusLauncher() )
			{
				AnsweringBoxes( launcher.Show );
				TabControl tabs = (TabControl)launcher.Controls[0];
				// Finds the one tab page with the given text and lists, in display order, the
				// texts of the controls held by its first child control.
				Func<string, string[]> buttons = tab => tabs.TabPages.Cast<TabPage>().Single( p => p.Text == tab ).Controls[0].Controls.Cast<Control>().Select( c => c.Text ).ToArray();

				Assert.Equal( new[] { "Asset Browser", "Exception Browser", "Script Browser" }, buttons( "Nexus" ) );
				// TestCategory adds Zeta before Alpha, so this order proves the launcher sorts
				// buttons by their text.
				Assert.Equal( new[] { "Alpha", "Zeta" }, buttons( "Test Category" ) );
				// DisabledCategory carries DisableCategory with Disabled set, so it must get no
				// tab even though it has the same modules.
				Assert.DoesNotContain( tabs.TabPages.Cast<TabPage>(), p => p.Text == "Disabled Category" );
				launcher.Close();
			}
		}

		[Fact]
		public void WithNoAssetPathsTheLauncherStartsOnAnEmptyVirtualSpaceAndLogsWhy()
		{
			// Passing false lets DeleteValue do nothing when the value is already missing.
			using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( @"Software\Telterex\Civilization5" ) )
				key.DeleteValue( "AssetPaths", false );
			using ( NexusLauncher launcher = new NexusLauncher() )
			{
				AnsweringBoxes( launcher.Show );

				Assert.Empty( Context.Get<IVirtualSpace>().BasePaths );
				Assert.Contains( ErrorHandling.Log, entry => entry.Details.Contains( "No asset paths are set for Civilization5" ) );
				launcher.Close();
			}
		}

		[Fact]
		public void SettingsSavedOnCloseAreLoadedOnTheNextStart()
		{
			// Bounds set before Close must come back unchanged on the next launcher, which proves
			// they were saved and then loaded again.
			Rectangle bounds = new Rectangle( 50, 60, 450, 210 );
			using ( NexusLauncher first = new NexusLauncher() )
			{
				AnsweringBoxes( first.Show );
				first.Bounds = bounds;
				first.Close();
			}
			using ( NexusLauncher second = new NexusLauncher() )
			{
				AnsweringBoxes( second.Show );
				Assert.Equal( bounds, second.Bounds );
				second.Close();
			}
		}

		[Fact]
		public void AnAssetNamedOnTheCommandLineOfASecondStartIsOpened()
		{
			using ( NexusLauncher launcher = new NexusLauncher() )
			{
				AnsweringBoxes( launcher.Show );
				Context.Get<IAssetManager>().Factory.Add( new Maker<TestAssetEditor>() );

				// The quoted argument contains a space and must still reach the asset manager as
				// one path.
				WindowMessager.Send( launcher.Handle, "Nexus.exe \"/tmp/my assets/a.testasset\" ignored" );

				Assert.Contains( "/tmp/my assets/a.testasset", TestAssetEditor.Opened );
				launcher.Close();
			}
		}

		[Fact]
		public void TheSettingsFormErrorLogFollowsNewErrorsAfterItWasClosedAndOpenedAgain()
		{
			using ( NexusLauncher launcher = new NexusLauncher() )
			{
				AnsweringBoxes( launcher.Show );
				using ( NexusSettingsForm form = new NexusSettingsForm() )
				{
					// Selecting, closing and selecting again reopens the form; an error raised
					// after that must become the log's top row, with the text in column 2.
					form.SelectedObject( launcher.Categories[0] );
					form.Close();
					form.SelectedObject( launcher.Categories[0] );

					ErrorHandling.Error( new Exception( "x" ), "raised after reopening", ErrorLevel.Info );

					ExceptionLogControl log = Field<ExceptionLogControl>( form, "exceptionLogControl" );
					Assert.Equal( "raised after reopening", log.Items[0].SubItems[2].Text );
					// The settings form registers itself in the Context, so it is removed here to
					// keep later tests from reusing a disposed form.
					Context.Remove( form );
				}
				launcher.Close();
			}
		}
	}
}
