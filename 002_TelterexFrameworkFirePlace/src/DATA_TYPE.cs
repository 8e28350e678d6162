/*
 * Enumerates the scalar, texture and string kinds a shader variable can hold; FSLUtility maps each
 * kind to a storage type, with DT_UNKNOWN and DT_COUNT getting none.
 */
namespace Telterex.Framework.FirePlace
{
	public enum DATA_TYPE
    {
	    DT_FLOAT,
	    DT_INT,
	    DT_BOOL,
		DT_UINT,
		DT_SNORM,
		DT_UNORM,
		DT_2D_TEXTURE,	
		DT_CUBE_TEXTURE,
		DT_CUBE_TEXTURE_ARRAY,	
		DT_2D_TEXTURE_ARRAY,													
		DT_3D_TEXTURE,	
	    DT_STRING,
	    DT_UNKNOWN,
	    DT_COUNT
    }
}
