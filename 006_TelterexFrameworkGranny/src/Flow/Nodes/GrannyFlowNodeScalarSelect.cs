/*
 * Flow-graph node holding an editable list of floats, one per dynamic entry. The list is copied to
 * and from an anim-graph node as a count under "MinItems" plus the keys "Value_0", "Value_1" and
 * so on.
 */
using Telterex.Framework;
using Telterex.Framework.Converters;
using Telterex.Framework.Graph;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	[DataName("TypeMarker_NodeDataScalarSelect"), ColorProvider(170, 214, 119), DisplayName("Scalar Select"), Description("Index based value selector"), DynamicEntries(DynamicEntriesStyle.Context, 1), FlowGraphNodeStyle(FlowGraphNodeStyle.SimpleCollapsed)]
	internal class GrannyFlowNodeScalarSelect : GrannyFlowNode, IFlowGraphDynamicEntries
	{
		/// <summary>
		/// Starts at 10 and is overwritten from the node's "MaxItems" on load.
		/// </summary>
		private int maxItems = 10;

		[NoSerialize, Category("Behavior"), Description("Collection of weight values to randomly select"), Editor(typeof(CollectionEditorEx), typeof(UITypeEditor)), TypeConverter(typeof(ListTypeConverter<float>))]
		public List<float> Values
		{
			get;
			set;
		}

		[Browsable(false)]
		public int EntryCount
		{
			get
			{
				return this.Values.Count;
			}
		}

		public GrannyFlowNodeScalarSelect(IGraph owner) : base(owner)
		{
			this.Values = new List<float>();
			this.Values.Add(0f);
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			this.maxItems = node.GetValue<int>("MaxItems");
			int value = node.GetValue<int>("MinItems");
			// The list is replaced, not merged, and a MinItems of 0 leaves it empty.
			this.Values.Clear();
			for (int i = 0; i < value; i++)
			{
				this.Values.Add(node.GetValue<float>(string.Format("Value_{0}", i)));
			}
		}

		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			int count = this.Values.Count;
			// The entry count goes under "MinItems", which is what AcquireValues reads back. For
			// example, 3 values write MinItems 3 and the keys Value_0 to Value_2.
			node.SetValue<int>("MinItems", count);
			for (int i = 0; i < count; i++)
			{
				node.SetValue<float>(string.Format("Value_{0}", i), this.Values[i]);
			}
		}

		public string GetEntryLabel(int index)
		{
			// For example, index 2 holding 0.5 gives "2: 0.50".
			return string.Format("{0}: {1:f2}", index, this.Values[index]);
		}

		public void InsertEntry(int index)
		{
			this.Values.Insert(index, 0f);
		}

		public void RemoveEntry(int index)
		{
			this.Values.RemoveAt(index);
		}
	}
}
