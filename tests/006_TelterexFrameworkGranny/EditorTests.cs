/*
 * Checks the property-grid helpers of the Granny editors. These are the type converters that offer
 * bone, track and event-code choices from a name provider, the callback value converter and
 * parameter info that change with the chosen function, and the transform editor's part picker. The
 * contexts are NameServices objects wrapping TestNames, and the callback info comes from the
 * shared GrannyContext.
 */
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telterex.Framework.Granny;
using Telterex.Framework.Granny.Flow;
using Xunit;
using static Telterex.Tests.Granny.GrannyTestContext;

namespace Telterex.Tests.Granny
{
	[Collection("Granny")]
	public class EditorTests
	{
		[Fact]
		public void ConvertersListTheProviderNames()
		{
			var context = new NameServices(new TestNames());
			var codes = new EventCodeTypeConverter();

			Assert.Equal(new[] { "Bip01", "Bip01_Hand" }, new BoneNameTypeConverter().GetStandardValues(context).Cast<string>());
			Assert.Equal(new[] { "Upper", "Lower" }, new TrackNameTypeConverter().GetStandardValues(context).Cast<string>());
			// Event codes list 0 first, then the provider's 1000 and 12 in the provider's own
			// order.
			Assert.Equal(new[] { 0, 1000, 12 }, codes.GetStandardValues(context).Cast<EventCodeType>().Select(c => c.Code));
			// The text "EC = (12)" is read as code 12, which TestNames names Jump.
			Assert.Equal("(12) Jump", codes.ConvertFrom(context, null, "EC = (12)").ToString());
			// Without a name provider the bone converter offers no list at all.
			Assert.False(new BoneNameTypeConverter().GetStandardValuesSupported(new NameServices(null)));
		}

		[Fact]
		public void CallbackValueChoicesAndParametersFollowTheFunction()
		{
			var node = new GrannyFlowGraph().CreateNode("TypeMarker_NodeDataScalarCallback");
			var converter = new CallbackFunctionValueTypeConverter();
			// The node is the context's instance, so the converter sees the node's current
			// Function when it builds its choices.
			var context = new NameServices(new TestNames(), node);
			IGrannyCallbackInfo info = Loader;

			// With the default function there are nine choices and they are exclusive; switching
			// to EventCode leaves two suggestions that also allow other input.
			Assert.True(converter.GetStandardValuesExclusive(context));
			Assert.Equal(9, converter.GetStandardValues(context).Count);
			Set(node, "Function", GrannyCallbackFunction.EventCode);
			Assert.False(converter.GetStandardValuesExclusive(context));
			Assert.Equal(2, converter.GetStandardValues(context).Count);
			// Add takes up to four parameters; parameter 1 is required and parameter 2 is not.
			Assert.Equal(4, info.GetMaxParameters(GrannyCallbackFunction.Add));
			Assert.True(info.IsParameterRequired(GrannyCallbackFunction.Add, 1));
			Assert.False(info.IsParameterRequired(GrannyCallbackFunction.Add, 2));
			Assert.Equal("Frequency", info.GetParameterName(GrannyCallbackFunction.Sine, 1));
		}

		/// <summary>
		/// Has a position and an orientation but no scale/shear flag, with fixed values so the
		/// boxes can be checked.
		/// </summary>
		class Transform : IGrannyTransform
		{
			public ETransformFlags Flags { get { return ETransformFlags.GrannyHasPosition | ETransformFlags.GrannyHasOrientation; } }
			public float[] Position { get { return new[] { 1f, 2f, 3f }; } }
			public float[] Orientation { get { return new[] { 0f, 0f, 0.5f, 1f }; } }
			public float[] ScaleShear { get { return new float[9]; } }
		}

		[Fact]
		public void TransformEditorShowsThePickedPart()
		{
			using (var editor = new GrannyTransformEditor())
			{
				editor.Value = new Transform();
				var parts = editor.Controls.OfType<RadDropDownButton>().Single().Items;
				// The boxes are sorted by name so the value lists below compare in a fixed order.
				var boxes = editor.Controls.OfType<NumericUpDown>().OrderBy(b => b.Name).ToList();

				// Of the five parts, only the two that the flags name are visible.
				Assert.Equal(new[] { true, true, false, false, false }, parts.Select(p => p.Visibility == ElementVisibility.Visible));
				// Picking part 1 fills four boxes with the orientation; picking part 0 then puts
				// the position in the first three.
				parts[1].PerformClick();
				Assert.Equal(new[] { 0m, 0m, 0.5m, 1m }, boxes.Select(b => b.Value));
				parts[0].PerformClick();
				Assert.Equal(new[] { 1m, 2m, 3m }, boxes.Take(3).Select(b => b.Value));
			}
		}
	}
}
