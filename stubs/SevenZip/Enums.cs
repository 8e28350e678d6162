// Stand-in for SevenZipSharp's SevenZip option enums: the values PackageMod sets.
namespace SevenZip
{
	public enum OutArchiveFormat { SevenZip }

	public enum CompressionLevel { High }

	public enum CompressionMethod { Lzma }

	public enum CompressionMode { Create }
}
