// Stand-in for SevenZipSharp's SevenZip.FileNameEventArgs: the name of the file being compressed.
using System;

namespace SevenZip
{
	public class FileNameEventArgs : EventArgs
	{
		public FileNameEventArgs(string fileName)
		{
			this.FileName = fileName;
		}

		public string FileName { get; private set; }
	}
}
