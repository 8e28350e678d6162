/*
 * Lists the asset kinds the framework handles. Attributes tag each kind with a display name, a
 * data name, a file extension and an icon, and some kinds also get a description. A second enum
 * picks 2D or 3D sounds for script assets.
 */
using System.ComponentModel;
using Telterex.Framework.Granny.Resources;

namespace Telterex.Framework.Granny
{
	public enum AssetResourceType
	{
		/// <summary>
		/// Unknown is the zero default and carries no DataName, ImageProvider or Description
		/// attribute.
		/// </summary>
		[FriendlyNameAttribute("Unknown"), FileExtensionAttribute("", false)] Unknown = 0,
		[FriendlyNameAttribute("Animation"), DataNameAttribute("Animation"), FileExtensionAttribute(".gr2"), ImageProviderAttribute(typeof(ResourceTag), "res_gr2.png"), Description("mesh bone animation")] Animation = 1,
		[FriendlyNameAttribute("Animation Graph"), DataNameAttribute("AnimGraph"), FileExtensionAttribute(".dge"), ImageProviderAttribute(typeof(ResourceTag), "res_dge.png"), Description("Blending animation flow graph")] AnimationGraph = 2,
		/// <summary>
		/// Mesh uses the same .gr2 extension as Animation, but it passes false as the second
		/// FileExtension argument. Like StateMachine, it is marked Unique.
		/// </summary>
		[FriendlyNameAttribute("Mesh"), DataNameAttribute("Mesh"), FileExtensionAttribute(".gr2", false), ImageProviderAttribute(typeof(ResourceTag), "res_mesh.png"), Unique] Mesh = 3,
		[FriendlyNameAttribute("Texture"), DataNameAttribute("Texture"), FileExtensionAttribute(".dds", false), ImageProviderAttribute(typeof(ResourceTag), "res_tex.png")] Texture = 4,
		[FriendlyNameAttribute("State Machine"), DataNameAttribute("StateMachine"), FileExtensionAttribute(".fsmxml"), ImageProviderAttribute(typeof(ResourceTag), "res_fsm.png"), Description("FSM for animation graphs"), Unique] StateMachine = 5,
		[FriendlyNameAttribute("Animation Triggers"), DataNameAttribute("TimedTrigger"), FileExtensionAttribute(".ftsxml"), ImageProviderAttribute(typeof(ResourceTag), "res_trigger.png"), Description("Provides events tied to an animation frame")] AnimationTrigger = 6,
		[FriendlyNameAttribute("Telterex Asset File"), DataNameAttribute("AssetFile"), FileExtensionAttribute(".fxsxml"), ImageProviderAttribute(typeof(ResourceTag), "res_trigger.png"), Description("Asset reference file.")] AssetFile = 7
	};

	/// <summary>
	/// Used with script assets.  Defines if the script defines 2D sounds or 3D sounds.
	/// </summary>
	public enum AudioScriptType
	{
		[DataNameAttribute("Script2DSound")] Sound2d = 0,
		[DataNameAttribute("Script3DSound")] Sound3d = 1,
		/// <summary>
		/// All has no DataName attribute, unlike the two sound kinds.
		/// </summary>
		All = 2
	};
}
