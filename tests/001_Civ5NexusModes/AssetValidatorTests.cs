using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny.State.Nubs;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>Each asset validator's rules, run from the Validate button of an open Asset View on the asset broken for it.</summary>
	[Collection("Launcher")]
	public sealed class AssetValidatorTests : IDisposable
	{
		readonly AssetSession m_Session = new AssetSession();
		List<ValidationResult> m_Results;
		Form m_View;

		public void Dispose()
		{
			m_Session.Dispose();
		}

		/// <summary>Opens the asset, validates it and returns "level validator: message" per result that is not a success (Info).</summary>
		List<string> Validate(string asset)
		{
			m_View = (Form)m_Session.Open(asset);
			AssetViewTests.Field<ToolStripItem>(m_View, "buttonValidate").PerformClick();
			m_Results = AssetViewTests.Field<ValidateForm>(m_View, "validateForm").ValidatorProvider.Results.Where(r => r.Level != ValidationResultLevel.Info).ToList();
			return m_Results.Select(r => r.Level + " " + r.Validator.GetDisplayName() + ": " + r.Message).ToList();
		}

		/// <summary>Inspects a result: returns the entry the Asset View selects and the item the file's editor was asked to show.</summary>
		object Inspect(int result, out string entry)
		{
			int opened = GraphItemEditor.Opened.Count;
			m_Results[result].Validator.Inspect(null, m_Results[result].Context);
			entry = AssetViewTests.Selected(m_View);
			return GraphItemEditor.Opened.Count > opened ? GraphItemEditor.Opened.Last().Selected.Single() : null;
		}

		[Fact]
		public void ExistAssetReportsAMissingFileAndAnEntryNamingNone()
		{
			Assert.Equal(new[] { "Error Exist Asset: missing.fxsxml: Mesh file nothere.gr2 is missing", "Warning Exist Asset: missing.fxsxml: a Texture entry names no file" }, Validate("missing.fxsxml"));
			string entry;
			Assert.Null(Inspect(0, out entry));
			Assert.Equal("nothere.gr2", entry);
			Inspect(1, out entry);
			Assert.Equal("", entry);
		}

		[Fact]
		public void StateAnimationsReportsAStatePlayingAGraphNotListedAndOnePlayingNone()
		{
			Assert.Equal(new[] { "Error State Animations: stray.fxsxml: stray.fsmxml: state 'Idle' plays knight.dge, which the asset does not list", "Warning State Animations: stray.fxsxml: stray.fsmxml: state 'Rest' plays no anim graph" },
				Validate("stray.fxsxml"));
			string entry;
			Assert.Equal("Idle", ((IGraphNode)Inspect(0, out entry)).Text);
			Assert.Equal("stray.fsmxml", entry);
			Assert.Same(m_View, GraphItemEditor.Opened.Last().ParentAsset);
		}

		[Fact]
		public void InUseAnimationReportsAnAnimationNoGraphPlays()
		{
			Assert.Equal(new[] { "Warning In Use Animation: idle.fxsxml: animation 'Attack' (event code 1010) is played by no anim graph" }, Validate("idle.fxsxml"));
			string entry;
			Assert.Null(Inspect(0, out entry));
			Assert.Equal("knight_attack.gr2 (Attack, ec 1010)", entry);
		}

		[Fact]
		public void AnimGraphReportsANodePlayingAnEventCodeTheAssetLacks()
		{
			Assert.Equal(new[] { "Error Anim Graph: badgraph.fxsxml: badgraph.dge: node 'Attack' plays event code 1050, which no animation of the asset has" }, Validate("badgraph.fxsxml"));
			string entry;
			Assert.Equal("Attack", ((IGraphNode)Inspect(0, out entry)).Text);
			Assert.Equal("badgraph.dge", entry);
		}

		[Fact]
		public void StateConditionsReportsAConditionWaitingForAnEventCodeTheAssetLacks()
		{
			Assert.Equal(new[] { "Error State Conditions: badcondition.fxsxml: badcondition.fsmxml: transition Idle -> Rest: 'Complete: EC(1020)' waits for event code 1020, which no animation of the asset has" },
				Validate("badcondition.fxsxml"));
			string entry;
			Assert.Equal(1020, ((FFSMConditionECComplete)Inspect(0, out entry)).EventCode);
			Assert.Equal("badcondition.fsmxml", entry);
		}

		[Fact]
		public void UnknownMethodReportsAConditionComparingWithAMethodNotDefined()
		{
			Assert.Equal(new[] { "Error Unknown Method: badmethod.fxsxml: badmethod.fsmxml: transition Idle -> Rest: 'Check State Time' compares with unknown method 9" }, Validate("badmethod.fxsxml"));
			string entry;
			Assert.Equal(9, (int)((FFSMConditionCheckStateTime)Inspect(0, out entry)).Method);
			Assert.Equal("badmethod.fsmxml", entry);
		}

		[Fact]
		public void ActionClearedAfterTestReportsATransitionTestingTheActionWithoutClearingIt()
		{
			Assert.Equal(new[] { "Warning Action Cleared After Test: noclear.fxsxml: noclear.fsmxml: transition Idle -> Rest tests the action but does not set it back to 0" }, Validate("noclear.fxsxml"));
			string entry;
			Assert.Equal("Idle", ((IGraphSocket)Inspect(0, out entry)).Owner.Text);
			Assert.Equal("noclear.fsmxml", entry);

			// knight's Idle -> Attack tests the action and clears it; nothing else is wrong with knight either.
			Assert.Empty(Validate("knight.fxsxml"));
		}
	}
}
