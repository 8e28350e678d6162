namespace Telterex.Framework.Camera
{
	/// <summary>A 4x4 matrix, row by row (row vectors: the translation is the last row).</summary>
	public class CameraMatrix
	{
		public CameraMatrix()
		{
			Data = new float[4, 4];
			for ( int i = 0; i < 4; i++ )
				Data[i, i] = 1;
		}

		public float[,] Data { get; private set; }
	}
}
