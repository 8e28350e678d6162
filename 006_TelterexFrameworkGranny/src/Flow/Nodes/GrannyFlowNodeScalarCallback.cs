/*
 * Flow-graph node whose Function picks an engine-defined scalar operation and whose input sockets
 * are kept in line with that function. Each change of Function, each load from an anim-graph node
 * and each socket build runs FixupInputCount then RenameInputs. Both methods ask the
 * IGrannyCallbackInfo service from Context how many parameters the function needs or allows and
 * what each one is called. Value and VariableName carry the function's constant argument,
 * EditorValue turns Value into and out of text, and PaintCustomValue draws a short text plus an
 * icon for the function.
 */
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny.Properties;
using Telterex.Framework.Granny.State;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Telterex.Framework.Granny.Flow.Nodes
{
	using Resources = Telterex.Framework.Granny.Properties.Resources;
	[DataName("TypeMarker_NodeDataScalarCallback"), ColorProvider(170, 214, 119), DisplayName("Scalar Function"), Description("Performs a engine defined function to produce a single scalar value")]
	internal class GrannyFlowNodeScalarCallback : GrannyFlowNode, IFlowGraphCustomValue, ISocketBuilder
	{
		/// <summary>
		/// Backing field for Function. Set it only through the property, because the setter also
		/// reshapes the input sockets.
		/// </summary>
		private GrannyCallbackFunction function;

		[Category("Behavior"), Description("Type of function to perform"), DefaultValue(GrannyCallbackFunction.PathOption)]
		public GrannyCallbackFunction Function
		{
			get
			{
				return this.function;
			}
			set
			{
				this.function = value;
				this.FixupInputCount();
				this.RenameInputs();
			}
		}

		[Browsable(false)]
		public string VariableName
		{
			get;
			set;
		}

		[Description("Value based on function type"), DisplayName("Value"), Category("Behavior"), TypeConverter(typeof(CallbackFunctionValueTypeConverter))]
		public string EditorValue
		{
			get
			{
				string text;
				switch (this.Function)
				{
				case GrannyCallbackFunction.EventCode:
				{
					// The float is truncated to int and named by the owner's IGrannyNameProvider
					// service, so 7.9 is looked up as code 7.
					IGrannyNameProvider nameProvider = base.Owner.GetService<IGrannyNameProvider>();
					return nameProvider.GetEventCodeName((int)this.Value);
				}
				case GrannyCallbackFunction.PathOption:
				{
					try
					{
						PathOption pathOption = (PathOption)((int)this.Value);
						text = pathOption.ToString();
					}
					catch
					{
						text = this.Value.ToString();
					}
					break;
				}
				default:
					return this.Value.ToString();
				}
				return text;
			}
			set
			{
				float newValue = 0f;
				switch (this.Function)
				{
				case GrannyCallbackFunction.EventCode:
				{
					EventCodeType item = (EventCodeType)TypeDescriptor.GetConverter(typeof(EventCodeType)).ConvertFrom(value);
					newValue = (float)item.Code;
					break;
				}
				case GrannyCallbackFunction.PathOption:
				{
					// The text is turned into a PathOption by name, and its integer value is
					// stored in the float Value.
					newValue = (int)ReflectionHelper.EnumType<PathOption>(value);
					break;
				}
				default:
				{
					// If parsing fails, TryParse sets newValue to 0, so unreadable text stores 0.
					float.TryParse(value, out newValue);
					break;
				}
				}
				this.Value = newValue;
			}
		}

		[Browsable(false)]
		public float Value
		{
			get;
			set;
		}

		public GrannyFlowNodeScalarCallback(IGraph owner) : base(owner)
		{
			// Assigning through the property runs the socket fix-up, so a new node starts with the
			// sockets PathOption needs.
			this.Function = GrannyCallbackFunction.PathOption;
			this.VariableName = "";
		}

		public override void AcquireValues(IGrannyAnimGraphNode node)
		{
			IGrannyCallbackInfo service = Context.Get<IGrannyCallbackInfo>();
			// Setting Function already reshapes the sockets. The loops below then match the socket
			// count to the node's InputEdgeCount, and the final fix-up and rename restore the
			// function's required count, maximum count and names.
			this.Function = (GrannyCallbackFunction)node.GetValue<int>("CallbackBindHint");
			this.Value = node.GetValue<float>("CallbackValue");
			this.VariableName = ((IGrannyNodeScalarCallback)node).CallbackHint;
			// A negative difference removes trailing sockets and a positive one appends sockets.
			// For example, an InputEdgeCount of 3 with 1 socket adds two sockets, named for
			// parameter indexes 1 and 2.
			int missingSockets = node.InputEdgeCount - base.InputSockets.Count;
			while (missingSockets < 0)
			{
				base.RemoveSocketIndex(base.InputSockets.Count - 1, FlowGraphSocketType.Input);
				missingSockets++;
			}
			while (missingSockets > 0)
			{
				base.Add(service.GetParameterName(this.Function, base.InputSockets.Count), typeof(GrannySocketTypeScalar), FlowGraphSocketType.Input);
				missingSockets--;
			}
			this.FixupInputCount();
			this.RenameInputs();
		}

		public override string ToString()
		{
			return this.Function.ToString();
		}

		/// <summary>
		/// The cast needs node to implement IGrannyNodeScalarCallback. Otherwise it throws after
		/// both keyed values have been written.
		/// </summary>
		public override void ApplyValues(IGrannyAnimGraphNode node)
		{
			node.SetValue<int>("CallbackBindHint", (int)this.Function);
			node.SetValue<float>("CallbackValue", this.Value);
			((IGrannyNodeScalarCallback)node).CallbackHint = this.VariableName;
		}

		private string DisplayValue
		{
			get
			{
				GrannyCallbackFunction function = this.Function;
				// Variable shows VariableName, and BlendTime, EventCode and a valid PathOption
				// show Value. Every other function, and an out-of-range PathOption, show empty
				// text.
				if (function != GrannyCallbackFunction.Variable)
				{
					switch (function)
					{
					case GrannyCallbackFunction.BlendTime:
					{
						return string.Format("{0:F2}", this.Value);
					}
					case GrannyCallbackFunction.EventCode:
					{
						return string.Format("EC = {0}", (int)this.Value);
					}
					case GrannyCallbackFunction.PathOption:
					{
						if (ReflectionHelper.ValidEnumValue<PathOption>((int)this.Value))
						{
							PathOption pathOption = (PathOption)((int)this.Value);
							return pathOption.ToString();
						}
						break;
					}
					}
					return "";
				}
				else
				{
					return this.VariableName;
				}
			}
		}

		private Image FunctionImage
		{
			get
			{
				switch (this.Function)
				{
				case GrannyCallbackFunction.Negate:
				{
					return Resources.fnv_negate;
				}
				case GrannyCallbackFunction.Add:
				{
					return Resources.fnv_add;
				}
				case GrannyCallbackFunction.Multiply:
				{
					return Resources.fnv_multiply;
				}
				case GrannyCallbackFunction.Sine:
				{
					return Resources.fnv_sine;
				}
				case GrannyCallbackFunction.Variable:
				{
					return Resources.fnv_var;
				}
				case GrannyCallbackFunction.BlendTime:
				{
					return Resources.fnv_time;
				}
				case GrannyCallbackFunction.EventCode:
				{
					return Resources.fnv_ec;
				}
				case GrannyCallbackFunction.PathOption:
				{
					return Resources.fnv_option;
				}
				}
				return null;
			}
		}

		public void PaintCustomValue(Graphics g, RectangleF bounds, Font font, StringFormat sf)
		{
			g.DrawString(this.DisplayValue, font, Brushes.Black, bounds, sf);
			Image functionImage = this.FunctionImage;
			if (functionImage != null)
			{
				// The icon is right-aligned with a 16-pixel margin and centred vertically. For
				// example, bounds.Right 200 and a 16-pixel-wide image give x = 168.
				DrawingHelper.DrawImage(g, functionImage, bounds.Right - (float)(functionImage.Width + 16), bounds.Y + bounds.Height * 0.5f - (float)functionImage.Height * 0.5f);
			}
		}

		/// <summary>
		/// Names each input socket after the parameter at the same index for the current Function.
		/// </summary>
		private void RenameInputs()
		{
			IGrannyCallbackInfo service = Context.Get<IGrannyCallbackInfo>();
			int count = base.InputSockets.Count;
			for (int i = 0; i < count; i++)
			{
				IFlowGraphSocket item = (IFlowGraphSocket)base.InputSockets[i];
				item.Name = service.GetParameterName(this.Function, i);
			}
		}

		/// <summary>
		/// Once the sockets exist, re-applies the parameter count and names for the current
		/// Function.
		/// </summary>
		public void OnSocketsBuilt()
		{
			this.FixupInputCount();
			this.RenameInputs();
		}

		/// <summary>
		/// The first loop adds one socket for each following index the service marks as required
		/// and stops at the first one that is not. The second loop removes trailing sockets from
		/// index GetMaxParameters upward, so a maximum of 2 with 4 sockets removes indexes 3 and 2.
		/// </summary>
		private void FixupInputCount()
		{
			int count = base.InputSockets.Count;
			IGrannyCallbackInfo service = Context.Get<IGrannyCallbackInfo>();
			while (service.IsParameterRequired(this.Function, count++))
			{
				base.Add(service.GetParameterName(this.Function, base.InputSockets.Count), typeof(GrannySocketTypeScalar), FlowGraphSocketType.Input);
			}
			int maxParameters = service.GetMaxParameters(this.Function);
			count = base.InputSockets.Count - 1;
			while (count >= maxParameters)
			{
				base.RemoveSocketIndex(count, FlowGraphSocketType.Input);
				count--;
			}
		}
	}
}
