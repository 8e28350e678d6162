using System;

namespace Telterex.Framework.Graph
{
	/// <summary>How a flow graph node is drawn and moved.</summary>
	[Flags]
	public enum FlowGraphNodeStyle
	{
		Default = 0,
		OmitInputSockets = 0x1,
		OmitOutputSockets = 0x2,
		Size2x2 = 0x4,
		Size2x1 = 0x8,
		Header = 0x10,
		DragNoVert = 0x20,
		Unmoveable = 0x40,
		CollapsedImage = 0x80,
		SimpleCollapsed = 0x100
	}
}
