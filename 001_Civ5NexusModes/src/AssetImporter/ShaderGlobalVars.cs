/*
 * Holds the fixed set of shader names that MaterialEntry.ShaderName offers in the property grid
 * through ShaderTypeConverter, which returns this array as its standard values and marks them
 * exclusive, so a name missing here cannot be chosen there.
 */
namespace Civ5NexusModes.AssetImporter
{
    /// <summary>
    /// Each entry must exactly match the Name of an FSLShaderPackage in
    /// IFireGraphics.ShaderDefinitions, because the ShaderName setter looks packages up with ==. A
    /// name with no such package still becomes the material's ShaderSet, but the setter then
    /// returns early and leaves SkinBoneCount and the parameter sets unchanged. Adding a shader
    /// means appending its name to ShaderList; the trailing numbers only mark each entry's position
    /// in the array.
    /// </summary>
    class ShaderGlobalVars
    {
        // This is where you add new shaders collections
        internal static string[] ShaderList = { "SkinnedCloth-bumpspecular2x",//0
                                                "StandardPerpixel",//1
                                                "Stencil",//2
                                                "Cinematic-Bump-1x",//3
                                                "Standard2x-fogofwar",//4
                                                "StandardWaterObjectPerpixel",//5
                                                "Cinematic-Bump-Spec-2x",//6
                                                "Ocean-2x",//7
                                                "Cinematic-Bump-04",//8
                                                "Tree",//9
                                                "Tree-1x",//10
                                                "Shadow",//11
                                                "TreeMicroArchAnim",//12
                                                "Telterex_Standard",//13
                                                "Standard2x",//14
                                                "Skirt",//15
                                                "Skirt-1x",//16
                                                "Skirt-01",//17
                                                "Glow_Simple",//18
                                                "Standard2x_ColorOut",//19
                                                "TreeEditor",//20
                                                "Water_Ocean",//21
                                                "StandardPerpixel1xStaticLight",//22
                                                "Glow",//23
                                                "ImpostorShader",//24
                                                "InteriorColored",//25
                                                "InteriorColored-2x",//26
                                                "StandardWaterObject",//27
                                                "SkinnedCloth-bumpspecular",//28
                                                "StandardSpecular2x",//29
                                                "StandardSpecular1x",//30
                                                "SkinnedTreeTrunk",//31
                                                "TreeTrunk-1x",//32
                                                "FlagPerpixel"};//33

    }
}
