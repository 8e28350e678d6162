/*
 * ShouldExecute compares an MD5 hash of each local build file with the same-named file in the
 * target folder and reports work as soon as one differs or is missing. That answer is cached for
 * the life of the instance. ExecuteTask then copies every local file over, creating the target
 * folder as needed. Both folder paths are computed on first use, from the command line and the
 * Program Files location, and kept in fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Telterex.ModBuddy.Tasks
{
    /// <summary>
    /// Copies every file from the Build folder beside the updater into MSBuild\Telterex\ModBuddy
    /// under Program Files, or Program Files (x86) on a 64-bit OS.
    /// </summary>
    class UpdateMSBuildFilesTask : IUpdateWizardTask
    {
        /// <summary>
        /// Null until ShouldExecute first runs; later calls return the stored answer even if files
        /// change on disk.
        /// </summary>
        bool? shouldExecute = null;
        string localBuildPath;
        string msBuildPath;

        public UpdateMSBuildFilesTask()
        {
        }

        List<IUpdateWizardPage> pages = new List<IUpdateWizardPage>();
        public List<IUpdateWizardPage> Pages
        {
            get { return this.pages; }
        }

        public string Name
        {
            get { return "Update MSBuild Targets."; }
        }

        public bool NeedsElevatedPrivileges
        {
            get { return true; }
        }

        public bool ShouldExecute
        {
            get
            {
                if (!this.shouldExecute.HasValue)
                {
                    this.shouldExecute = false;
                    // One hash provider is reused for every file comparison in the loop.
                    MD5CryptoServiceProvider md5ProviderClass = new MD5CryptoServiceProvider();

                    // Step through the local build path and find all the files that we need to copy.
                    IEnumerable<string> localFiles = Directory.EnumerateFiles(this.LocalBuildPath, "*.*");
                    foreach (string localFile in localFiles)
                    {
                        string fileName = Path.GetFileName(localFile);
                        // MSBuildPath ends in a backslash, so plain concatenation yields the full
                        // target file path.
                        string msbuildFile = this.MSBuildPath + fileName;

                        // compare the checksums to see if they are the same...
                        if (!this.CompareChecksums(localFile, msbuildFile, md5ProviderClass))
                        {
                            this.shouldExecute = true;
                            // One differing file is enough to require the copy, so the remaining
                            // files are not hashed.
                            break;
                        }
                    }
                }

                return this.shouldExecute.Value;
            }
        }

        public bool ExecuteTask()
        {
            IEnumerable<string> files = Directory.EnumerateFiles(this.LocalBuildPath);
            foreach(string file in files)
            {
                string fileName = Path.GetFileName(file);
                string destPath = this.MSBuildPath + fileName;

                // Creating a directory that already exists has no effect, so repeating this for
                // each file adds no side effect; the copy overwrites any file already there.
                Directory.CreateDirectory(this.MSBuildPath);
                File.Copy(file, destPath, true);
            }

            return true;
        }

        string LocalBuildPath
        {
            get 
            {
                if (string.IsNullOrEmpty(this.localBuildPath))
                {
                    // The command line starts with the executable path, possibly quoted; trimming
                    // quotes and spaces from both ends leaves just that path when no arguments
                    // follow. For example "\"D:\Tools\Updater.exe\" " becomes
                    // D:\Tools\Updater.exe, giving D:\Tools\Build.
                    string exePath = Environment.CommandLine.Trim('"',' ');
                    string baseFolder = Path.GetDirectoryName(exePath);
                    this.localBuildPath = baseFolder + @"\Build";
                }

                return this.localBuildPath;
            }
        }

        string MSBuildPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.msBuildPath))
                {
                    Environment.SpecialFolder programFilesFolder;
                    // Because we are writing to the Program Files folder, we need to determine if this is a 64 bit OS or not.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        // The 32-bit Program Files folder is chosen on a 64-bit OS.
                        programFilesFolder = Environment.SpecialFolder.ProgramFilesX86;
                    }
                    else
                    {
                        // 32 bit OS, just return the normal path.
                        programFilesFolder = Environment.SpecialFolder.ProgramFiles;
                    }

                    this.msBuildPath = Environment.GetFolderPath(programFilesFolder) + @"\MSBuild\Telterex\ModBuddy\";
                }

                return this.msBuildPath;
            }
        }

        bool CompareChecksums(string filePathA, string filePathB, MD5CryptoServiceProvider md5)
        {
            string hashA = this.GetMD5Checksum(filePathA, md5);
            string hashB = this.GetMD5Checksum(filePathB, md5);
            // A missing file yields an empty string, which never equals a 32-character hash, so a
            // file not yet copied counts as different.
            return hashA == hashB;
        }

        string GetMD5Checksum(string filePath, MD5CryptoServiceProvider md5)
        {
            // Returning an empty string instead of throwing lets a missing target file be reported
            // as a mismatch.
            if(!File.Exists(filePath))
            {
                return string.Empty;
            }

            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            byte[] retVal = md5.ComputeHash(fs);
            fs.Close();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                // Each of the 16 hash bytes becomes two lowercase hex digits, giving a
                // 32-character string.
                sb.Append(retVal[i].ToString("x2"));
            }

            return sb.ToString();
        }
    }
}
