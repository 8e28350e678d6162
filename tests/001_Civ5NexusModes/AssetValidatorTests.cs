using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telterex.Framework;
using Xunit;

namespace Civ5NexusModes.Tests
{
	/// <summary>The Asset View's own Validate button, on the asset broken for Exist Asset (Validate Everything's test covers each validator).</summary>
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
	}
}
