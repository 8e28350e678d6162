/*
 * Loads a hand-written trigger system that has one trigger of each of five kinds on event track
 * 1000, saves it, loads the saved copy and checks every trigger's fields on both. The second test
 * saves the same triggers with a TestAsset holding the model from GrannyFileTests, and the saved
 * transfer trigger is expected to carry a tangent along the hand bone's motion. TestAsset supplies
 * only the file's animations and models; its other members are empty.
 */
using System;
using System.Linq;
using System.Xml;
using Telterex.Framework;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Trigger;
using Telterex.Framework.Trigger;
using Xunit;
using static Telterex.Tests.Granny.GrannyTestContext;

namespace Telterex.Tests.Granny
{
	[Collection("Granny")]
	public class TriggerSystemTests
	{
		/// <summary>
		/// Ids run from 1 to 5 in document order. The transfer refers to trigger 1, the effect on
		/// Bip01_Hand, and the sound has tier 1 while the stop sound has none.
		/// </summary>
		const string Triggers =
			"<trigger_system type='FGrannyTimedTriggerSystem'>" +
			"<event_tracks><event_track ec='1000'><track id='1' name='Sound'/><track id='2' name='Effect'/></event_track></event_tracks>" +
			"<triggers>" +
			"<trigger type='FTimedTriggerEffect' id='1' time='0.1' duration='0.2' track='1000' subtrack='2' event='FX_Spark' bone='Bip01_Hand'/>" +
			"<trigger type='FTimedTriggerTransfer' id='2' time='0.5' track='1000' subtrack='3' refid='1' speed='2'/>" +
			"<trigger type='FTimedTriggerSound' id='3' time='0.2' track='1000' subtrack='1' event='AS3D_Hit' bone='' tier='1'/>" +
			"<trigger type='FTimedTriggerStopSound' id='4' time='0.9' track='1000' subtrack='1' event='AS3D_Hit'/>" +
			"<trigger type='FTimedTriggerAction' id='5' time='0.3' track='1000' subtrack='4' action='2'/>" +
			"</triggers></trigger_system>";

		[Fact]
		public void HandWrittenTriggerSystemLoadsAndSavesBack()
		{
			string file = TempFile("hand.ftsxml");
			System.IO.File.WriteAllText(file, Triggers);

			ITriggerSystem system = Loader.LoadTriggerSystem(file, null);
			Loader.SaveTriggerSystem(system, TempFile("saved.ftsxml"), null);
			// The saved file is read back so that the same checks run on the first load and on the
			// saved copy.
			ITriggerSystem saved = Loader.LoadTriggerSystem(TempFile("saved.ftsxml"), null);

			foreach (var triggers in new[] { system.Triggers, saved.Triggers })
			{
				// ToString gives each trigger's display name.
				Assert.Equal(new[] { "Effect", "Transfer", "Sound", "Stop Sound", "Action" }, triggers.Select(t => t.ToString()));
				var effect = (ITriggerEffect)triggers.Find(1);
				Assert.Equal("FX_Spark", effect.Event);
				Assert.Equal(0.2f, effect is ITrigger ? ((ITrigger)effect).Duration : 0);
				Assert.Equal(1, ((ITransferTrigger)triggers.Find(2)).RefID);
				// A tier of 1 loads as Medium, and a stop sound with no tier attribute gets None.
				Assert.Equal(SoundTier.Medium, ((GrannyTriggerSound)triggers.Find(3)).SoundTier);
				Assert.Equal(SoundTier.None, ((GrannyTriggerSound)triggers.Find(4)).SoundTier);
				Assert.Equal(2, ((ITriggerAction)triggers.Find(5)).ActionCodeValue);
				Assert.Equal(2, ((ITriggerTrackInfo)triggers.Find(1)).SubTrackID);
			}
			// The sub-track names under event track 1000 are saved too.
			Assert.Equal("Effect", saved.Tracks.Find(1000).SubTracks.Find(2).Name);
		}

		[Fact]
		public void SaveSetsTransferTangentFromSampledBone()
		{
			string model = TempFile("hand.gr2");
			// The model's hand bone moves from x 0 to x 3 over one second.
			GrannyFileTests.WriteModelFile(model);
			IGrannyFile gr2 = Loader.LoadGrannyFile(model);
			// The animation gets event code 1000, the same as the triggers' event track.
			gr2.Animations[0].EventCodes.Add(1000);
			string file = TempFile("tangent.ftsxml");
			System.IO.File.WriteAllText(file, Triggers);
			ITriggerSystem system = Loader.LoadTriggerSystem(file, null);

			// Saving over the same file, this time with the asset, is expected to add the tangent
			// attributes.
			Loader.SaveTriggerSystem(system, file, new TestAsset(gr2));

			var doc = new XmlDoc(file);
			// ChildNodes[1] is the second trigger, the transfer.
			XmlNode transfer = doc.Find("triggers").ChildNodes[1];
			// The hand moves only along x, so the expected tangent is x 1 and y 0, to three
			// decimal places.
			Assert.Equal(1f, doc.GetAttrib<float>(transfer, "tangent.x"), 3);
			Assert.Equal(0f, doc.GetAttrib<float>(transfer, "tangent.y"), 3);
		}

		/// <summary>An asset whose contents are one loaded .gr2, as 001's AssetDocument provides.</summary>
		class TestAsset : IAssetProvider, IGrannyFileProvider
		{
			/// <summary>
			/// Wraps the loaded file's animations and models. AssetContents returns this object,
			/// which is also the IGrannyFileProvider.
			/// </summary>
			public TestAsset(IGrannyFile file)
			{
				Animations = new ListEvent<IGrannyAnimation>(file.Animations);
				Models = new ListEvent<IGrannyModel>(file.Models);
			}

			public ListEvent<IGrannyAnimation> Animations { get; private set; }
			public ListEvent<IGrannyModel> Models { get; private set; }
			public IGrannyNameProvider GrannyNameProvider { get { return null; } }
			public object AssetContents { get { return this; } }
			public string TargetName { get { return "test"; } }
			public SourceControlFile FileAsset { get { return null; } }
			public void ShowIt() { }
			public bool Modified { get; set; }
			public bool EnableEdit { get; set; }
			public string Asset { get { return null; } }
			public IAssetProvider ParentAsset { get; set; }
			public void SetAsset(string asset, IAssetProvider parentAsset) { }
			public void ClearAsset() { }
			public void Reload() { }
			public void Save() { }
			public void SaveAs(string file) { }
			public event EventHandler ModifiedChanged, AssetChanged, EnableEditChanged, ParentAssetChanged;
		}
	}
}
