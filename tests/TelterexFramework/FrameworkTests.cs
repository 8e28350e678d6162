using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Telterex.Framework;
using Xunit;

namespace Telterex.Tests.Framework
{
	public class FrameworkTests
	{
		interface IService { }
		class BaseService { }
		class Service : BaseService, IService { }
		interface INotRegistered { }

		[Fact]
		public void ContextFindsAServiceByItsInterfaceAndBaseTypeAndNullWhenNoneMatches()
		{
			Service service = new Service();
			Context.Add( service );

			Assert.Same( service, Context.Get<IService>() );
			Assert.Same( service, Context.Get<BaseService>() );
			Assert.Null( Context.GetService<INotRegistered>() );
			Assert.Null( Context.Get<INotRegistered>() );
		}

		enum Edge { Left, Right }

		class Settings
		{
			public Rectangle Bounds { get; set; }
			public Edge Edge { get; set; }
			public bool Docked { get; set; }
			public int Index { get; set; }
			public Color Tint { get; set; }
			public string Name { get; set; }
		}

		[Fact]
		public void RegistryObjectRoundTripsThePublicPropertiesOfAPrivateClass()
		{
			string key = @"Software\Telterex\Tests\" + Guid.NewGuid().ToString( "N" );
			Settings saved = new Settings { Bounds = new Rectangle( 1, 2, 300, 400 ), Edge = Edge.Right, Docked = true, Index = 7, Tint = Color.FromArgb( 10, 20, 30 ), Name = "a b" };
			RegistryObject.Save( saved, key );
			Settings loaded = new Settings();
			RegistryObject.Load( loaded, key );
			Registry.CurrentUser.DeleteSubKeyTree( key );

			Assert.Equal( new object[] { saved.Bounds, saved.Edge, true, 7, saved.Tint.ToArgb(), "a b" },
				new object[] { loaded.Bounds, loaded.Edge, loaded.Docked, loaded.Index, loaded.Tint.ToArgb(), loaded.Name } );
		}

		[Fact]
		public void TokenizerKeepsQuotedSpacesAndDropsTheQuotes()
		{
			Assert.Equal( new[] { "Nexus.exe", @"C:\My Assets\a b.xml", "-x", "" },
				Tokenizer.Tokenize( "Nexus.exe  \"C:\\My Assets\\a b.xml\" -x \"\"" ) );
		}

		[Fact]
		public void PluginFactoryFindsPublicAndNonPublicTypesAndSkipsADllThatCannotLoad()
		{
			string dir = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( dir );
			File.WriteAllBytes( Path.Combine( dir, "broken.dll" ), new byte[] { 1, 2, 3, 4 } );
			CompilerParameters options = new CompilerParameters( new[] { typeof( IAssetTarget ).Assembly.Location }, Path.Combine( dir, "good.dll" ) );
			CompilerResults built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource( options,
				"using Telterex.Framework; public class PublicTarget : IAssetTarget { public string TargetName { get { return null; } } }" +
				" class HiddenTarget : PublicTarget { } public abstract class AbstractTarget : PublicTarget { }" );
			Assert.False( built.Errors.HasErrors );

			PluginFactory factory = new PluginFactory( typeof( IAssetTarget ) );
			factory.ScanDirectory( dir, "*.dll" );

			Assert.Equal( new[] { "HiddenTarget", "PublicTarget" }, factory.Plugins.Select( t => t.Name ).OrderBy( n => n ) );
		}

		class Item : IUniqueID
		{
			public int ID { get; set; }
		}

		[Fact]
		public void ListEventIDGivesEachItemAFreeNonZeroIDAndFindsItByIt()
		{
			ListEventID<Item> items = new ListEventID<Item>();
			Item kept = new Item { ID = 1 }, fresh = new Item(), clash = new Item { ID = 1 };
			items.Add( kept );
			items.Add( fresh );
			items.Add( clash );

			Assert.Equal( 3, items.Select( i => i.ID ).Where( id => id != 0 ).Distinct().Count() );
			Assert.Same( kept, items.Find( 1 ) );
			Assert.Same( clash, items.Find( clash.ID ) );
		}
	}
}
