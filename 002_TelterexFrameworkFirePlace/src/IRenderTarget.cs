/*
 * Pairs a render context, which holds a native render handle and the target to draw, with a target
 * that renders into a given handle.
 */
using System;

namespace Telterex.Framework.FirePlace
{
   	public interface IRenderContext
	{
	    object RenderContext { get; set; }
	    IntPtr RenderHandle { get; }
		IRenderTarget RenderTarget { get; set; }
	}

   	public interface IRenderTarget
	{
	    void Render(IntPtr handle);
	}
}
