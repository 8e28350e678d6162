namespace Telterex.Framework.Granny
{
	/// <summary>The contents of an asset: its animations, models and the names they offer.</summary>
	public interface IGrannyFileProvider
	{
		ListEvent<IGrannyAnimation> Animations { get; }
		ListEvent<IGrannyModel> Models { get; }
		IGrannyNameProvider GrannyNameProvider { get; }
	}
}
