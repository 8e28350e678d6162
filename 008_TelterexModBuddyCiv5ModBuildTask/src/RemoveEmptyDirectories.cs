/*
 * An MSBuild task that deletes empty directories for each item in Directories. With
 * DeleteBaseFolder set, the item directory itself may be removed. Otherwise only its immediate
 * subdirectories are tested. When Recursive is set, DeleteIfEmpty works bottom-up, so a folder
 * holding only empty folders is emptied first and then deleted too.
 */
using System.IO;

using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

namespace Telterex.ModBuddy.Civ5ModBuildTasks
{
	public class RemoveEmptyDirectories : Task
	{
		/// <summary>
		/// Both options default to true when the project leaves them unset.
		/// </summary>
		private bool _recursive = true;
		public bool Recursive
		{
			get { return _recursive; }
			set { _recursive = value; }
		}

		private bool _deleteBaseFolder = true;
		public bool DeleteBaseFolder
		{
			get { return _deleteBaseFolder; }
			set { _deleteBaseFolder = value; }
		}

		[Required]
		public ITaskItem[] Directories { get; set; }

		public override bool Execute()
		{
			foreach (ITaskItem dir in Directories)
			{
				string dirname = dir.GetMetadata("FullPath");
				if (this.DeleteBaseFolder)
				{
					DeleteIfEmpty(dirname, this.Recursive);
				}
				else
				{
					string[] subdirs = Directory.GetDirectories(dirname);
					foreach (string subdir in subdirs)
					{
						DeleteIfEmpty(subdir, this.Recursive);
					}
				}
			}
			return true;
		}

		private void DeleteIfEmpty(string dir, bool recursive)
		{
			if (recursive)
			{
				string[] subdirs = Directory.GetDirectories(dir);
				foreach (string subdir in subdirs)
				{
					DeleteIfEmpty(subdir, recursive);
				}
			}

			// This is checked after the recursion because deleting children may have just emptied
			// this directory. Any file keeps the directory.
			if (Directory.GetFiles(dir).Length == 0 && Directory.GetDirectories(dir).Length == 0)
			{
				Directory.Delete(dir);
			}
		}
	}
}
