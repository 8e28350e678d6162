/*
 * An MSBuild task that packs the given files into a single 7z archive at TargetPath using
 * high-level LZMA compression. Execute configures the compressor and hooks an event that logs each
 * file as it starts. It then passes the compressor the paths from GetFilePaths, which logs the
 * resolved BasePath and yields each item's FullPath metadata.
 */
using SevenZip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

namespace Telterex.ModBuddy.Civ5ModBuildTasks
{
	public class PackageMod : Task
	{
		[Required]
		public string TargetPath { get; set; }

		[Required]
		public ITaskItem[] Files { get; set; }

		[Required]
		public string BasePath { get; set; }

		public override bool Execute()
		{
			Log.LogMessage(BasePath);
			SevenZipCompressor compressor = new SevenZipCompressor();
			compressor.ArchiveFormat = OutArchiveFormat.SevenZip;
			compressor.CompressionLevel = CompressionLevel.High;
			compressor.CompressionMethod = CompressionMethod.Lzma;
			compressor.CompressionMode = CompressionMode.Create;
			compressor.IncludeEmptyDirectories = true;
			compressor.DirectoryStructure = true;
			compressor.FastCompression = false;
			compressor.EncryptHeaders = false;
			compressor.FileCompressionStarted += new EventHandler<FileNameEventArgs>(compressor_FileCompressionStarted);
			// GetFilePaths is an iterator, so its logging and its walk over Files run only when
			// ToArray enumerates it here.
			compressor.CompressFiles(this.TargetPath, GetFilePaths().ToArray());

			// Success is reported unconditionally once CompressFiles returns.
			return true;
		}

		void compressor_FileCompressionStarted(object sender, FileNameEventArgs e)
		{
			Log.LogMessage("Compressing {0}...", e.FileName);
		}

        public IEnumerable<String> GetFilePaths()
        {
        	//This call is made to ensure that relative paths are interpretted "correctly"
        	string basePath = Path.GetFullPath(this.BasePath);

			Log.LogMessage(basePath);

			foreach (ITaskItem it in Files)
			{
				// FullPath is MSBuild well-known metadata holding the item's absolute path.
				yield return it.GetMetadata("FullPath");
			}
        }
	}
}
