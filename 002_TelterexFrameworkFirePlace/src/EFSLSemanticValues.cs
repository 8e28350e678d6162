/*
 * Enumerates the predefined shader semantics (transforms, skinning, lights, constants, irradiance
 * and environment slots), followed by a marker for user-defined ones.
 */
namespace Telterex.Framework.FirePlace
{
	public enum EFSLSemanticValues
    {
		/// <summary>
		/// Set to -1 so the first real semantic, SEMANTIC_WORLD, is 0 and the semantics can serve
		/// as zero-based indices.
		/// </summary>
		SEMANTIC_UNKNOWN = -1,
        SEMANTIC_WORLD,                 
        SEMANTIC_WORLDVIEW,             
        SEMANTIC_WORLDVIEWPROJ,         
        SEMANTIC_VIEW,                  
        SEMANTIC_VIEWPROJ,              
        SEMANTIC_PROJ,      
        SEMANTIC_SKIN_WVP,              
        SEMANTIC_SKIN_WV,               
        SEMANTIC_BONEMATRIX,            
        SEMANTIC_INVWORLD,              
        SEMANTIC_INVWORLDVIEW,          
        SEMANTIC_INVWORLDVIEWPROJ,      
        SEMANTIC_INVVIEW,               
        SEMANTIC_INVVIEWPROJ,           
        SEMANTIC_INVPROJ,       
        SEMANTIC_LIGHTCOUNT,            
        SEMANTIC_PLIGHTCOLOR,           
        SEMANTIC_PLIGHTPOS,             
        SEMANTIC_PLIGHTATTEN,           
        SEMANTIC_DLIGHTCOLOR,           
        SEMANTIC_DLIGHTPOS,             
        SEMANTIC_DLIGHTDIR,             
        SEMANTIC_DLIGHTBASISX,          
        SEMANTIC_DLIGHTBASISY,          
        SEMANTIC_SPOTLIGHTCOLOR,        
        SEMANTIC_SPOTLIGHTPOS,          
        SEMANTIC_SPOTLIGHTBASISX,       
        SEMANTIC_SPOTLIGHTBASISY,       
        SEMANTIC_SPOTLIGHTBASISZ,       
        SEMANTIC_SPOTLIGHTATTEN,   
        /// <summary>
        /// Semantics for fixed constant values rather than per-frame data: zero, one, and positive
        /// and negative largest float.
        /// </summary>
        SEMANTIC_ZERO,
        SEMANTIC_ONE,
		SEMANTIC_MAXFLOAT,
        SEMANTIC_NEG_MAXFLOAT,
        /// <summary>
        /// Irradiance and environment come in four numbered slots each, 0 to 3.
        /// </summary>
        SEMANTIC_IRRADIANCE0,
        SEMANTIC_IRRADIANCE1,
        SEMANTIC_IRRADIANCE2,
        SEMANTIC_IRRADIANCE3,
        SEMANTIC_ENVIRONMENT0,
        SEMANTIC_ENVIRONMENT1,
        SEMANTIC_ENVIRONMENT2,
        SEMANTIC_ENVIRONMENT3,
        /// <summary>
        /// The first value past the predefined semantics; counting from SEMANTIC_WORLD at 0, it is
        /// 42.
        /// </summary>
        SEMANTIC_USER,                  
        /// <summary>
        /// An alias for SEMANTIC_USER, so the count of predefined semantics is 42 and user
        /// semantics start where the count ends.
        /// </summary>
        SEMANTIC_COUNT = SEMANTIC_USER
    }
}
