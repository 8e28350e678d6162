/*
 * One long test drives SoundEventProvider end to end. It writes audio define, 3D script and
 * sound-variable XML plus two numbered wave files into the test folder and scans them. It then
 * activates sound triggers so that a recording Viewer in Context shows which scripts are played
 * and stopped. After that it adds a content package that defines the same sound again and rescans.
 * Last, it opens the Event property's picker dialog and answers it from a timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Trigger;
using Xunit;
using static Telterex.Tests.Granny.GrannyTestContext;

namespace Telterex.Tests.Granny
{
	[Collection("Granny")]
	public class SoundEventProviderTests
	{
		[Fact]
		public void SoundTriggersPlayAndStopScriptsThroughTheViewerAndTheirEventIsPickedFromTheScripts()
		{
			Directory.CreateDirectory(TempFile("Sounds"));
			// SND_HIT points at Sounds/hit, and the two files hit-000.wav and hit-001.wav written
			// below become its Files, a count of 2.
			System.IO.File.WriteAllText(TempFile("AudioDefines.xml"), "<AudioDefines><SoundDatas><SoundData><SoundID>SND_HIT</SoundID><Filename>Sounds/hit</Filename></SoundData></SoundDatas></AudioDefines>");
			// iMaxVolume 80 is expected back as Gain.Max 0.8, one hundredth of it.
			System.IO.File.WriteAllText(TempFile("Audio3DScripts.xml"), "<Script3DSounds><Script3DSound><ScriptID>AS3D_Hit_Big</ScriptID><SoundID>SND_HIT</SoundID><iMinVolume>50</iMinVolume><iMaxVolume>80</iMaxVolume></Script3DSound></Script3DSounds>");
			// Size has the values Big and Small; the $(Size) in the trigger event names refers to
			// this variable.
			System.IO.File.WriteAllText(TempFile("SoundVariableDefines.xml"), "<variables><variable name='Size'><value>Big</value><value>Small</value></variable></variables>");
			System.IO.File.WriteAllText(TempFile("Sounds/hit-000.wav"), "");
			System.IO.File.WriteAllText(TempFile("Sounds/hit-001.wav"), "");
			// The refresh lets the virtual space see the files just written before the scans run.
			Context.Get<IVirtualSpace>().Refresh();
			var viewer = new Viewer();
			// While the viewer is in Context, the activated triggers report to it. It is removed
			// again before the asserts.
			Context.Add(viewer);
			var provider = Context.Get<SoundEventProvider>();
			provider.ScanSounds();
			provider.ScanSoundVariables();
			var system = Loader.CreateTriggerSystem(null);
			var play = (GrannyTriggerSound)system.TriggerFactory.Make("FTimedTriggerSound", system);
			var stop = (GrannyTriggerSound)system.TriggerFactory.Make("FTimedTriggerStopSound", system);
			var small = (GrannyTriggerSound)system.TriggerFactory.Make("FTimedTriggerSound", system);
			// All three triggers share one event name with the $(Size) variable in it.
			play.Event = stop.Event = small.Event = "AS3D_Hit_$(Size)";
			// The None-tier play trigger resolves to AS3D_Hit_Big and plays it, and the Large-tier
			// stop trigger stops AS3D_Hit_Big. The Small-tier trigger adds no call, since only two
			// calls are expected.
			play.SoundTier = SoundTier.None;
			stop.SoundTier = SoundTier.Large;
			small.SoundTier = SoundTier.Small;

			provider.ActivateTrigger(play);
			provider.ActivateTrigger(stop);
			provider.ActivateTrigger(small);
			Context.Remove(viewer);

			// Only one sound event exists, AS3D_Hit_Big, and it is found as a 3D script.
			SoundEvent hit = provider.SoundEvents.Single();
			Assert.Equal(AudioScriptType.Sound3d, hit.Type);
			Assert.Equal(2, hit.Files.Count);
			Assert.Equal(0.8f, hit.Gain.Max);
			Assert.Equal(new[] { "play AS3D_Hit_Big", "stop AS3D_Hit_Big" }, viewer.Calls);

			// A content package that defines SND_HIT again still brings in its own scripts.
			System.IO.File.WriteAllText(TempFile("Expansion.Civ5Pkg"), "<Package><AudioDefines>ExpansionAudioDefines.xml</AudioDefines><AudioScripts2D>ExpansionAudio2DScripts.xml</AudioScripts2D></Package>");
			System.IO.File.WriteAllText(TempFile("ExpansionAudioDefines.xml"), "<AudioDefines><SoundDatas><SoundData><SoundID>SND_HIT</SoundID><Filename>Sounds/hit</Filename></SoundData></SoundDatas></AudioDefines>");
			System.IO.File.WriteAllText(TempFile("ExpansionAudio2DScripts.xml"), "<Script2DSounds><Script2DSound><ScriptID>AS2D_Hit</ScriptID><SoundID>SND_HIT</SoundID></Script2DSound></Script2DSounds>");
			Context.Get<IVirtualSpace>().Refresh();
			provider.ScanSounds();
			// After the rescan, the package's AS2D_Hit is listed ahead of AS3D_Hit_Big.
			Assert.Equal(new[] { "AS2D_Hit", "AS3D_Hit_Big" }, provider.SoundEvents.Select(e => e.Name));

			// The property grid's "..." on Event: the picker lists the scripts; OK returns the chosen one.
			var picker = (UITypeEditor)TypeDescriptor.GetProperties(play)["Event"].GetEditor(typeof(UITypeEditor));
			// EditValue does not return until the dialog closes. A timer on the same thread
			// therefore finds the visible SoundEventForm, sets the choice and closes it with OK.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				var form = Application.OpenForms.OfType<SoundEventForm>().FirstOrDefault(f => f.Visible);
				if (form == null)
					return;
				// The timer is disposed first, so no later tick can answer another dialog.
				timer.Dispose();
				form.SoundEventName = "AS3D_Hit_Big";
				form.DialogResult = DialogResult.OK;
			};
			timer.Start();
			Assert.Equal("AS3D_Hit_Big", picker.EditValue(null, null, play.Event));
		}

		/// <summary>
		/// Records play and stop calls as text; every other member is a no-op or a fixed answer.
		/// </summary>
		class Viewer : IFireGraphics
		{
			public List<string> Calls = new List<string>();
			public void PlayScriptSound(string script) { Calls.Add("play " + script); }
			public void StopTrackedSound(string script) { Calls.Add("stop " + script); }
			public event EventHandler GraphicsAttached, GraphicsDetached, ShadersDefinitionsAttached;
			public bool Initalized { get { return true; } }
			public bool ShaderDefinitionsLoaded { get { return false; } }
			public IFireAsset LoadAsset(string file) { return null; }
			public void RequestShaderState() { }
			public void Play2DSound(string script) { }
			public void Play3DSound(string script) { }
			public void StopAllSounds() { }
			public void SetAssetLocalClock(IFireAsset asset, float time) { }
			public void SetActionValue(IFireAsset asset, int actionValue) { }
			public void SetPlaybackEventCode(IFireAsset asset, int eventCode) { }
			public void SetPlaybackTrackMask(IFireAsset asset, string szTrackMask) { }
			public void SetPlaybackAnimationGraph(IFireAsset asset, string szAssetName) { }
			public void SetTrackingMode(IFireAsset asset, TrackingMode mode) { }
			public void ResetPlayback(IFireAsset asset) { }
			public List<FSLShaderPackage> ShaderDefinitions { get { return null; } }
			public List<string> AlphaModes { get { return null; } }
			public Dictionary<string, int> AlphaModesDict { get { return null; } }
			public int CurrentAlphaMode { get { return 0; } }
			public List<string> ZModes { get { return null; } }
			public Dictionary<string, int> ZModesDict { get { return null; } }
			public int CurrentZMode { get { return 0; } }
		}
	}
}
