// Stand-in for SevenZipSharp's SevenZip.SevenZipCompressor (the members PackageMod calls): writes the 7z archive
// through SharpCompress instead of the native 7z library.
using System;
using System.IO;
using System.Linq;
using SharpCompress.Common;
using SharpCompress.Compressors.LZMA;
using SharpCompress.Writers.SevenZip;

namespace SevenZip
{
	public class SevenZipCompressor
	{
		public OutArchiveFormat ArchiveFormat { get; set; }
		public CompressionLevel CompressionLevel { get; set; }
		public CompressionMethod CompressionMethod { get; set; }
		public CompressionMode CompressionMode { get; set; }
		public bool IncludeEmptyDirectories { get; set; }
		public bool DirectoryStructure { get; set; }
		public bool FastCompression { get; set; }
		public bool EncryptHeaders { get; set; }

		public event EventHandler<FileNameEventArgs> FileCompressionStarted;

		// Names are cut at the common folder of all files; each path goes in once, its folders before it.
		public void CompressFiles(string archiveName, params string[] fileFullNames)
		{
			string[] files = fileFullNames.Select(Path.GetFullPath).Distinct().ToArray();
			string root = Path.GetDirectoryName(files[0]);
			while (files.Any(f => !f.StartsWith(root.TrimEnd('/', '\\') + Path.DirectorySeparatorChar)))
			{
				root = Path.GetDirectoryName(root);
			}
			int rootLength = root.TrimEnd('/', '\\').Length + 1;

			// Level High is 7-Zip's -mx=7: a 32 MB dictionary and 64 fast bytes, the dictionary cut to the input size as 7-Zip does.
			long size = files.Sum(f => new FileInfo(f).Length);
			SevenZipWriterOptions options = new SevenZipWriterOptions(CompressionType.LZMA);
			options.LzmaProperties = new LzmaEncoderProperties(false, (int)Math.Max(4096, Math.Min(size, 32 << 20)), 64);

			using (FileStream stream = new FileStream(archiveName, FileMode.Create))
			using (SevenZipWriter writer = new SevenZipWriter(stream, options))
			{
				var folders = new System.Collections.Generic.HashSet<string>();
				foreach (string file in files)
				{
					string name = this.DirectoryStructure ? file.Substring(rootLength).Replace('\\', '/') : Path.GetFileName(file);
					for (int i = name.IndexOf('/'); i > 0; i = name.IndexOf('/', i + 1))
					{
						if (folders.Add(name.Substring(0, i)))
						{
							writer.WriteDirectory(name.Substring(0, i), Directory.GetLastWriteTime(Path.Combine(root, name.Substring(0, i))));
						}
					}
					if (!this.FastCompression && this.FileCompressionStarted != null)
					{
						this.FileCompressionStarted(this, new FileNameEventArgs(Path.GetFileName(file)));
					}
					using (FileStream input = File.OpenRead(file))
					{
						writer.Write(name, input, File.GetLastWriteTime(file));
					}
				}
			}
		}
	}
}
