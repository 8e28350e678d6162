namespace Telterex.Framework.Graph
{
	/// <summary>A node whose curve is made of a few blocks.</summary>
	public interface IFlowGraphBlockCurve
	{
		BlockCurveInfo[] Blocks { get; }
		int NumBlocks { get; }
		int NumUsedBlocks { get; }
		BlockCurveInfo GetBlock( int index );
		void ResetBlocks();
	}
}
