/*
 * Saves bitmaps as DDS files, with or without an explicit TextureFormat, and loads DDS files back
 * as images.
 */
using System.Drawing;

namespace Telterex.Framework.FirePlace
{
   	public interface ITextureHelper
	{
		void SaveDDS( string file, Bitmap image );
		void SaveDDS(string file, Bitmap bitmap, TextureFormat format);
		Image LoadDDS(string file);
	}
}
