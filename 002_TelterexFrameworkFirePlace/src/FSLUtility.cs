/*
 * Static helpers that classify a DATA_TYPE: one gives the kind of storage for its values, the
 * other tells whether it is a texture.
 */
namespace Telterex.Framework.FirePlace
{
    public class FSLUtility
    {
		/// <summary>
		/// Groups data types by how their values are stored: float-like types share float storage,
		/// integer-like types including bool share int storage, and textures store as strings.
		/// </summary>
		public static STORAGE_TYPE GetStorageTypeFromDataType( DATA_TYPE eType )
        {
            switch ( eType )
            {
                case DATA_TYPE.DT_FLOAT:
				case DATA_TYPE.DT_SNORM:
				case DATA_TYPE.DT_UNORM:
                    return STORAGE_TYPE.STORAGE_FLOAT;
                case DATA_TYPE.DT_INT:
				case DATA_TYPE.DT_BOOL:
				case DATA_TYPE.DT_UINT:
                    return STORAGE_TYPE.STORAGE_INT;
                case DATA_TYPE.DT_2D_TEXTURE:
                case DATA_TYPE.DT_CUBE_TEXTURE:
				case DATA_TYPE.DT_CUBE_TEXTURE_ARRAY:
				case DATA_TYPE.DT_2D_TEXTURE_ARRAY:
				case DATA_TYPE.DT_3D_TEXTURE:
				// DT_STRING shares string storage with the textures, yet IsTextureType returns
				// false for it.
				case DATA_TYPE.DT_STRING:
                    return STORAGE_TYPE.STORAGE_STRING;
                // DT_UNKNOWN, DT_COUNT and any out-of-range value land here and get STORAGE_COUNT,
                // which is past the three real storage kinds.
                default:
                    return STORAGE_TYPE.STORAGE_COUNT;
            }
        }

		/// <summary>
		/// True for exactly the five texture kinds; every other type, DT_STRING included, gives
		/// false.
		/// </summary>
		public static bool IsTextureType( DATA_TYPE eType )
        {
            switch ( eType )
            {
                case DATA_TYPE.DT_2D_TEXTURE:
				case DATA_TYPE.DT_CUBE_TEXTURE:
				case DATA_TYPE.DT_CUBE_TEXTURE_ARRAY:
				case DATA_TYPE.DT_2D_TEXTURE_ARRAY:
				case DATA_TYPE.DT_3D_TEXTURE:
					return true;
                default:
					return false;
            }
        }
    }
}
