using System;
using System.IO;

using Telterex.Nexus;
using WorldBuilderEngine;
using Telterex.Framework;

namespace WorldBuilder
{
	/// <summary>
	/// This class provides an interface for asking the map
	/// generation process to generate maps.
	/// </summary>
	public class NexusMapGenerator : INexusMode
	{
		private INexusClient m_Client = null;

		public bool KeepProgressWindowOpen
		{
			get
			{
				return m_ProgressWindow.KeepOpen;
			}
			set
			{
				m_ProgressWindow.KeepOpen = value;
			}
		}
		public event EventHandler KeepProgressWindowOpenChanged;

		#region " Setup / Cleanup "
		/// <summary>
		/// Initialize the class to work with a client
		/// </summary>
		public void Init(INexusClient client)
		{
			m_Client = client;
			m_ProgressWindow.Init(client);
			// Every call to Init adds another subscription, so the forwarded event fires once for
			// each Init call made.
			m_ProgressWindow.KeepOpenChanged += new EventHandler(m_ProgressWindow_KeepOpenChanged);
		}

		/// <summary>
		/// Clean up the client
		/// </summary>
		public void Shutdown()
		{
			// After this, GenerateMap, ScatterResources and ScatterGoodies do nothing.
			m_Client = null;
		}
		#endregion
		#region " Commands "
		/// <summary>
		/// Set a map generation option
		/// </summary>
		/// <param name="sOptionID">The name of the option</param>
		/// <param name="iValue">The value to use for this map generation</param>
		public void SetMapOption(string sOptionID, int iValue)
		{
			// This requires a client from Init, because there is no null check here.
			m_Client.SendMessage("SetMapOption", sOptionID, iValue);
		}

		/// <summary>
		/// This will send a message off to Nexus to start generating the map.
		/// </summary>
		/// <param name="sScriptFile">The file we will be creating a map from</param>
		/// <param name="iWidth">The width of the map to be generated</param>
		/// <param name="iHeight">The height of the map to be generated</param>
		public void GenerateMap(string sScriptFile, int iWidth, int iHeight)
		{
			// Without a client, nothing is sent and the progress window is not shown or cleared.
			if (m_Client != null)
			{
				// Clear the output in the progress window
				m_ProgressWindow.ClearOutput();

				// If it's not visible, show it. If it is visible, make it ask for attention
				if (m_ProgressWindow.Visible)
					m_ProgressWindow.Focus();
				else
					m_ProgressWindow.Show();

				// Ask for the map generation to begin
				m_Client.SendMessage("GenerateMap", sScriptFile, iWidth, iHeight);
			}
		}

		/// <summary>
		/// Generate resources for a given (well-formed) map
		/// </summary>
		public void ScatterResources(Map map)
		{
			if(m_Client != null && map != null)
			{
				// GetTempFileName creates an empty file, which the save below then fills. The file
				// named in the generator's reply is deleted in ScatterResourcesComplete, not here.
				string sTempFile = Path.GetTempFileName();
				map.SilentSave(sTempFile, false);
				m_Client.SendMessage("ScatterResources", sTempFile);
			}
		}

		/// <summary>
		/// This will send a message off to Nexus
		/// to generate Goodies on a given (well-formed) map
		/// </summary>
		[System.Obsolete("This is not currently working")]
		public void ScatterGoodies(Map map)
		{
			if (m_Client != null && map != null)
			{
				string sTempFile = Path.GetTempFileName();
				map.SilentSave(sTempFile, true);
				m_Client.SendMessage("ScatterGoodies", sTempFile);
			}
		}

		/// <summary>
		/// Hide the progress window
		/// </summary>
		public void HideProgressWindow()
		{			
			m_ProgressWindow.Hide();
		}
		#endregion
		#region " Events "
		/// <summary>
		/// This is a delegate for the generation complete event that will be fired off
		/// when the map generation process is finished.
		/// </summary>
		/// <param name="sFilename">The file the map was saved to.</param>
		public delegate void GenerationCompleteListener(string sFilename);
		/// <summary>
		/// This is used to call to whoever is listening to this event.
		/// </summary>
		public event GenerationCompleteListener GenerationComplete;

		/// <summary>
		/// This is the delegate used for the scatter resources and scatter goodies
		/// event listeners.
		/// </summary>
		/// <param name="map">The map, with some action performed.</param>
		public delegate void MapProcessComplete(Map map);
		/// <summary>
		/// This is the event that will be fired off when ScatterResources is completed.
		/// </summary>
		public event MapProcessComplete ScatterResourcesFinished;
		/// <summary>
		/// This is the event that will be fired off when ScatterGoodies is completed.
		/// </summary>
		public event MapProcessComplete ScatterGoodiesFinished;
		#endregion
		#region " Callbacks "
		/// <summary>
		/// The window is created when this object is constructed, so KeepProgressWindowOpen and
		/// HideProgressWindow work before Init.
		/// </summary>
		private MapGenerationProgressWindow m_ProgressWindow = new MapGenerationProgressWindow();

		void m_ProgressWindow_KeepOpenChanged(object sender, EventArgs e)
		{
			// The event is forwarded with the progress window as the sender, not this object.
			if (KeepProgressWindowOpenChanged != null)
				KeepProgressWindowOpenChanged(sender, e);
		}

		/// <summary>
		/// If we got a map generation complete message from the map generation exe
		/// then we'll handle it. First of all, we'll hide the progress bar window
		/// (if they don't have it set to stay open) and then we'll let our listener know
		/// that the map generation is complete so it can load the file.
		/// </summary>
		/// <param name="sFilename">The file that the generator created</param>
		[NexusMessage]
		void MapGenerationComplete(string sFilename)
		{
			if (!m_ProgressWindow.KeepOpen)
				m_ProgressWindow.Hide();

			if (GenerationComplete != null)
				GenerationComplete(sFilename);
		}

		/// <summary>
		/// This is called when resources have been scattered. We'll load the
		/// map from the given filename, delete the file, and fire the event off. 
		/// </summary>
		[NexusMessage]
		void ScatterResourcesComplete(string sFilename)
		{
			// The map stays null if Load returns false or throws. ScatterResourcesFinished is
			// raised either way, so its handlers must accept null.
			Map map = null;

			try
			{
				map = new Map(Program.Mod);
				if (!map.Load(sFilename))
					map = null;
			}
			catch (Exception e)
			{
				ErrorHandling.Error(e, "Failed to load temp map");
			}

			try
			{
				// The returned file is deleted even if loading failed. Errors here are reported
				// through ErrorHandling and not rethrown, so the event below still fires.
				File.Delete(sFilename);
			}
			catch (Exception e)
			{
				ErrorHandling.Error(e, "Failed to delete temp map");
			}

			// If there's a handler for the ScatterResourceFinished event, fire it off.
			if (ScatterResourcesFinished != null)
				ScatterResourcesFinished(map);
		}

		/// <summary>
		/// This is called when goodies have been scattered. We will load the
		/// map from the given filename, delete the file, and fire the event off.
		/// </summary>
		[NexusMessage]
		void ScatterGoodiesComplete(string sFilename)
		{
			// The same rule applies here: a failed load leaves the map null, and
			// ScatterGoodiesFinished still fires with it.
			Map map = null;

			try
			{
				map = new Map(Program.Mod);
				if (!map.Load(sFilename))
					map = null;
			}
			catch (Exception e)
			{
				ErrorHandling.Error(e, "Failed to load temp map");
			}

			try
			{
				File.Delete(sFilename);
			}
			catch (Exception e)
			{
				ErrorHandling.Error(e, "Failed to delete temp map");
			}

			// If there's a handler for the ScatterGoodiesFinished event, fire it off
			if (ScatterGoodiesFinished != null)
				ScatterGoodiesFinished(map);
		}
		#endregion
	}
}
