namespace Telterex.Framework.Graph
{
	/// <summary>One block of a block curve: its length, shape and mirroring.</summary>
	public class BlockCurveInfo
	{
		public BlockCurveInfo()
		{
			Reset();
		}

		public float Dist { get; set; }
		public BlockCurveType Type { get; set; }
		public int FlipX { get; set; }
		public int FlipY { get; set; }

		public void Reset()
		{
			Dist = 1.0f;
			Type = BlockCurveType.Unused;
			FlipX = 0;
			FlipY = 0;
		}
	}
}
