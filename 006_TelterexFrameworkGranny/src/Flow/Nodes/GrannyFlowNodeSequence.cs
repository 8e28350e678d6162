/*
 * Flow-graph node holding an ordered list of EventCodeType animations together with Speed and
 * Offset, with one dynamic entry per list item. It loads and stores Speed and Offset as keyed
 * floats and passes the list to the anim-graph node's ApplySequence. It exposes its codes either
 * as EventCodeType items or, through IGrannyEventCodeProvider, as plain integers.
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
	[DataName("TypeMarker_NodeDataSequence"), ColorProvider(131, 170, 233), DisplayName("Sequence"), Description("Plays the list of animations in order"), DynamicEntries(DynamicEntriesStyle.Context)]
	internal class GrannyFlowNodeSequence : GrannyFlowNode, IGrannyEventCodeProvider, IFlowGraphDynamicEntries
	{
		[Category("Behavior"), DefaultValue(1f), Description("Playback rate animation")]
		public float Speed
		{
			get;
			set;
		}

		[Editor(typeof(CollectionEditorEx), typeof(UITypeEditor)), Category("Behavior"), Description("Collection of event code to play in order"), TypeConverter(typeof(ListTypeConverter<EventCodeType>))]
		public List<EventCodeType> Animations
		{
			get;
			private set;
		}

		[DefaultValue(0f), Category("Behavior"), Description("Initial playback position")]
		public float Offset
		{
			get;
			set;
		}

		[Browsable(false)]
		public EventCodeType[] GetEventCodes
		{
			get
			{
				// Returns a new array, so changing its length does not change Animations.
				return this.Animations.ToArray();
			}
		}

		/// <summary>
		/// Explicit implementation that gives only each item's Code, in list order.
		/// </summary>
		int[] IGrannyEventCodeProvider.GetEventCodes
		{
			get
			{
				int count = this.Animations.Count;
				int[] codes = new int[count];
				for (int i = 0; i < count; i++)
				{
					codes[i] = this.Animations[i].Code;
				}
				return codes;
			}
		}

		[Browsable(false)]
		public int EntryCount
		{
			get
			{
				return this.Animations.Count;
			}
		}

		public GrannyFlowNodeSequence(IGraph owner) : base(owner)
		{
			this.Speed = 1f;
			this.Animations = new List<EventCodeType>();
			// A new node starts with one default entry.
			this.Animations.Add(new EventCodeType());
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			this.Speed = node.GetValue<float>("Speed");
			this.Offset = node.GetValue<float>("Offset");
			List<EventCodeType> eventCodes = ((IGrannyNodeSequence)node).EventCodes;
			// A null list from the node leaves the current Animations as they are. Otherwise they
			// are replaced by the node's items.
			if (eventCodes != null)
			{
				this.Animations.Clear();
				this.Animations.AddRange(eventCodes);
			}
		}

		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			// Speed is written as a keyed value and is also passed to ApplySequence with the list.
			node.SetValue<float>("Speed", this.Speed);
			node.SetValue<float>("Offset", this.Offset);
			((IGrannyNodeSequence)node).ApplySequence(this, this.Animations, this.Speed);
		}

		public string GetEntryLabel(int index)
		{
			// Throws for an index outside 0 to EntryCount - 1. A missing name provider or an empty
			// name falls back to the code in brackets, so code 12 gives "(12)".
			if (index < 0 || index >= this.EntryCount)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			int code = this.Animations[index].Code;
			string eventCodeName = "";
			IGrannyNameProvider nameProvider = base.Owner.GetService<IGrannyNameProvider>();
			if (nameProvider != null)
			{
				eventCodeName = nameProvider.GetEventCodeName(code);
			}
			if (string.IsNullOrEmpty(eventCodeName))
			{
				eventCodeName = string.Format("({0})", code);
			}
			return eventCodeName;
		}

		public void InsertEntry(int index)
		{
			this.Animations.Insert(index, new EventCodeType());
		}

		public void RemoveEntry(int index)
		{
			this.Animations.RemoveAt(index);
		}
	}
}
