// Stand-in for the map engine and renderer of the game's world builder: engine start-up and
// shut-down. There is no renderer here, so these only remember what they were given.
using System;

namespace WorldBuilderEngine
{
	public static class Engine
	{
		/// <summary>Version of the map file format Map.Save writes.</summary>
		public const uint MapVersion = 1;

		public static IntPtr WindowHandle { get; private set; }
		public static string GameDirectory { get; private set; }

		public static uint GetMapVersion() { return MapVersion; }

		public static void StartUp(IntPtr window, string gameDirectory, bool inHouse)
		{
			WindowHandle = window;
			GameDirectory = gameDirectory;
		}

		public static void StartUpStrategicView() { }
		public static void ReloadTextures() { }

		public static void ShutDown()
		{
			WindowHandle = IntPtr.Zero;
		}
	}
}
