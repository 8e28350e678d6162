/*
 * Tests two MSBuild tasks, PackageMod and RemoveEmptyDirectories, against files laid out under a
 * temporary folder that belongs to one test instance. Make builds the input layout. Each test runs
 * a task with a FakeBuildEngine as host, so what the task logs can be checked. It then checks the
 * result on disk, or reads the packed archive back with SharpCompress's 7z reader. Dispose deletes
 * the whole folder, outputs included.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;
using Xunit;

namespace Telterex.ModBuddy.Civ5ModBuildTasks.Tests
{
	public sealed class BuildTaskTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets its own GUID-named root
		/// and tests never see each other's files.
		/// </summary>
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "civ5modtasks-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			Directory.Delete(m_Root, true);
		}

		/// <summary>
		/// With text null the path is created as a directory, for example Make("Out/empty");
		/// otherwise only its parent is created and text is written to the file. Either way the
		/// full path is returned.
		/// </summary>
		string Make(string relative, string text = null)
		{
			string path = Path.Combine(m_Root, relative);
			Directory.CreateDirectory(text == null ? path : Path.GetDirectoryName(path));
			if (text != null)
			{
				File.WriteAllText(path, text);
			}
			return path;
		}

		[Fact]
		public void PackageModPacksTheFilesWithTheirFolderLayout()
		{
			string info = Make("MyMod/MyMod.modinfo", "<Mod/>");
			string units = Make("MyMod/XML/Units/Units.xml", "<Units/>");
			FakeBuildEngine engine = new FakeBuildEngine();
			PackageMod task = new PackageMod
			{
				BuildEngine = engine,
				TargetPath = Path.Combine(m_Root, "MyMod.civ5mod"),
				BasePath = Path.Combine(m_Root, "MyMod"),
				Files = new ITaskItem[] { new TaskItem(info), new TaskItem(units) }
			};

			Assert.True(task.Execute());

			using (IArchive archive = SevenZipArchive.OpenArchive(task.TargetPath, null))
			{
				// Directory entries are dropped and keys are sorted ordinally, so files[1] is
				// Units.xml: "MyMod.modinfo" sorts before "XML/Units/Units.xml" because 'M' is
				// below 'X'.
				IArchiveEntry[] files = archive.Entries.Where(e => !e.IsDirectory).OrderBy(e => e.Key, StringComparer.Ordinal).ToArray();
				Assert.Equal(new[] { "MyMod.modinfo", "XML/Units/Units.xml" }, files.Select(e => e.Key));
				using (StreamReader reader = new StreamReader(files[1].OpenEntryStream()))
				{
					Assert.Equal("<Units/>", reader.ReadToEnd());
				}
			}
			// The task logs through BuildEngine, so its progress text ends up in engine.Messages.
			Assert.Contains("Compressing Units.xml...", engine.Messages);
		}

		[Fact]
		public void RemoveEmptyDirectoriesKeepsTheBaseFolderAndFoldersWithFiles()
		{
			string keep = Make("Out/keep/file.txt", "k");
			// None of these holds a file; Out/nest also counts as empty once a/b is gone, and
			// keep/emptysub must go while keep stays.
			string[] empty = { Make("Out/empty"), Make("Out/nest/a/b"), Make("Out/keep/emptysub") };
			RemoveEmptyDirectories task = new RemoveEmptyDirectories
			{
				BuildEngine = new FakeBuildEngine(),
				Directories = new ITaskItem[] { new TaskItem(Path.Combine(m_Root, "Out")) },
				DeleteBaseFolder = false
			};

			Assert.True(task.Execute());

			Assert.True(File.Exists(keep));
			// Directory.Exists serves as the predicate, so the assert fails if any listed folder
			// still exists.
			Assert.DoesNotContain(empty.Concat(new[] { Path.Combine(m_Root, "Out/nest") }), Directory.Exists);
		}

		[Fact]
		public void RemoveEmptyDirectoriesDeletesABaseFolderHoldingOnlyEmptyFolders()
		{
			Make("Out/nest/a");
			// DeleteBaseFolder is left at the task's default, under which Out itself is expected
			// to be removed once it holds only empty folders.
			RemoveEmptyDirectories task = new RemoveEmptyDirectories
			{
				BuildEngine = new FakeBuildEngine(),
				Directories = new ITaskItem[] { new TaskItem(Path.Combine(m_Root, "Out")) }
			};

			Assert.True(task.Execute());

			Assert.False(Directory.Exists(Path.Combine(m_Root, "Out")));
		}
	}
}
