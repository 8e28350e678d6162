/*
 * Shared setup for the Granny tests. The first read of Loader makes a unique temp folder holding a
 * string database, then registers a VirtualSpace on it, an ActionValueProvider and one
 * GrannyContext in Context. Every later read returns that same GrannyContext. TempFile, Set and
 * Get are the helpers the tests use for paths and internal properties, and NameServices with
 * TestNames stands in for the editors' name provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Telterex.Framework;
using Telterex.Framework.Granny;
using Xunit;

namespace Telterex.Tests.Granny
{
	/// <summary>
	/// Test classes marked with the Granny collection share this definition, so xUnit runs them one
	/// after another and not in parallel.
	/// </summary>
	[CollectionDefinition("Granny")]
	public class GrannyCollection
	{
	}

	/// <summary>
	/// What 001's AssetCategory sets up: a virtual space (a temp folder holding a string database),
	/// the action values and the GrannyContext, registered once in the shared Context.
	/// </summary>
	public static class GrannyTestContext
	{
		static GrannyContext context;

		public static string Folder { get; private set; }

		public static GrannyContext Loader
		{
			get
			{
				// The lock keeps two threads from both seeing null and registering the services
				// twice.
				lock (typeof(GrannyTestContext))
				{
					if (context == null)
					{
						// A fresh GUID per run keeps one run's files apart from another's.
						Folder = Path.Combine(Path.GetTempPath(), "granny-tests-" + Guid.NewGuid().ToString("N"));
						Directory.CreateDirectory(Folder);
						GrannyNative.GrannyWriteStringDatabase(new granny_string_database { Strings = { "Bip01_Head" } }, Path.Combine(Folder, "names.gsd"));
						// The virtual space and the action values are in Context before the
						// GrannyContext is constructed and added.
						Telterex.Framework.Context.Add(new VirtualSpace(Folder));
						Telterex.Framework.Context.Add(new ActionValueProvider());
						context = new GrannyContext();
						Telterex.Framework.Context.Add(context);
					}
					return context;
				}
			}
		}

		public static string TempFile(string name)
		{
			// Reading Loader first makes sure Folder is set and the folder exists.
			var _ = Loader;
			return Path.Combine(Folder, name);
		}

		/// <summary>Sets a property as a property grid does (the node and trigger classes are internal).</summary>
		public static void Set(object target, string property, object value)
		{
			// A property name the target does not have gives a null descriptor, so the call fails
			// with a NullReferenceException.
			TypeDescriptor.GetProperties(target)[property].SetValue(target, value);
		}

		public static object Get(object target, string property)
		{
			return TypeDescriptor.GetProperties(target)[property].GetValue(target);
		}
	}

	/// <summary>Answers IGrannyNameProvider, as the editors' hosts do.</summary>
	public class NameServices : IServiceProvider, ITypeDescriptorContext
	{
		public NameServices(IGrannyNameProvider names, object instance = null)
		{
			Names = names;
			Instance = instance;
		}

		public IGrannyNameProvider Names { get; private set; }
		/// <summary>
		/// Only IGrannyNameProvider is served; every other service request gets null.
		/// </summary>
		public object GetService(Type serviceType) { return serviceType == typeof(IGrannyNameProvider) ? Names : null; }
		public IContainer Container { get { return null; } }
		public object Instance { get; private set; }
		public PropertyDescriptor PropertyDescriptor { get { return null; } }
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { }
	}

	public class TestNames : IGrannyNameProvider
	{
		public TestNames()
		{
			EventCodes = new List<EventCodeType> { new EventCodeType("Idle", 1000), new EventCodeType("Jump", 12) };
			BoneNames = new List<string> { "Bip01", "Bip01_Hand" };
			TrackNames = new List<string> { "Upper", "Lower" };
		}

		public List<EventCodeType> EventCodes { get; private set; }
		public List<string> BoneNames { get; private set; }
		public List<string> TrackNames { get; private set; }
		public string GetEventCodeName(int eventCode) { return FindEventCodeType(eventCode).ToString(); }
		/// <summary>
		/// An unknown code is not an error: it comes back as an EventCodeType with an empty name.
		/// </summary>
		public EventCodeType FindEventCodeType(int eventCode) { return EventCodes.Find(e => e.Code == eventCode) ?? new EventCodeType("", eventCode); }
		public List<string> GetAssets(AssetResourceType type) { return new List<string> { "walk.dge" }; }
	}
}
