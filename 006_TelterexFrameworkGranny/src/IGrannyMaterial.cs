/*
 * Material settings as plain properties, plus FGX parameter sets that can be counted, read by
 * index, found by block name or added.
 */
namespace Telterex.Framework.Granny
{
	/// <summary>A material and its shader parameter sets.</summary>
	public interface IGrannyMaterial
	{
		string Name { get; set; }
		string ShaderSet { get; set; }
		int SkinBoneCount { get; set; }
		int AlphaMode { get; set; }
		int ZMode { get; set; }
		int AlphaRef { get; set; }

		int GetParameterSetCount();
		IFGXParameterSet GetParameterSet(int index);
		IFGXParameterSet FindParameterSet(string block);
		IFGXParameterSet AddParameterSet();
	}
}
