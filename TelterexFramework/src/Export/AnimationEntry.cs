
namespace Telterex.Framework.Export
{
	/// <summary>
	/// One animation to export: its name, the event code it plays on and its frames of the scene's
	/// timeline. The file name comes from the owner.
	/// </summary>
	public class AnimationEntry
	{
		readonly IAnimationManagerToolInterface owner;

		public AnimationEntry( IAnimationManagerToolInterface owner )
		{
			this.owner = owner;
		}

		public string AnimationName { get; set; }
		public int EventCode { get; set; }
		public int StartFrame { get; set; }
		public int EndFrame { get; set; }

		public string AnimationFilename
		{
			get { return owner.GetAnimationFilename( this ); }
		}

		public override string ToString()
		{
			return string.Format( "{0} ({1}) {2}-{3}", AnimationName, EventCode, StartFrame, EndFrame );
		}
	}
}
