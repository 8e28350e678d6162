/*
 * Pixel formats accepted by ITextureHelper.SaveDDS, covering float, compressed, packed colour,
 * luminance and depth formats, with Unknown as the zero value.
 */
namespace Telterex.Framework.FirePlace
{
	public enum TextureFormat
    {
		Unknown,
		R32F,
		G32R32F,
		A16B16G16R16,
		R16F,
		G16R16F,
		A16B16G16R16F,
		A32B32G32R32F,
		DXT1,
		DXT3,
		DXT5,
		R8G8B8,
		A8R8G8B8,
		X8R8G8B8,
		B8G8R8X8,
		R5G6B5,
		X1R5G5B5,
		A1R5G5B5,
		A4R4G4B4,
		A8,
		A8L8,
		X4R4G4B4,
		A2B10G10R10,
		G16R16,
		L8,
		L16,
		D16,
		D32,
		D24S8
    }
}
