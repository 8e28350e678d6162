using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Telterex.ModBuddy.Tasks
{
    /// <summary>
    /// Fills $RootFolder$ in ModBuddy.reg with this assembly's folder and imports the result
    /// silently with regedit.
    /// </summary>
    class UpdateAppEnvRegistryTask : IUpdateWizardTask
    {
        List<IUpdateWizardPage> pages = new List<IUpdateWizardPage>();
        public List<IUpdateWizardPage> Pages
        {
            get { return this.pages; }
        }

        public string Name
        {
            get { return "Register ModBuddy as VS Shell"; }
        }

        public bool NeedsElevatedPrivileges
        {
            get { return true; }
        }

        /// <summary>
        /// True when ModBuddy.reg exists beside this assembly and StubExePath is missing or not
        /// exactly this folder's ModBuddy.exe; the comparison is case-sensitive.
        /// </summary>
        public bool ShouldExecute
        {
            get
            {
                bool result = false;

                // Determine the path we need to write to the registry
                if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\ModBuddy.reg"))
                {
                    result = true;

                    // Determine if the the ModBuddy application path is already set.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\AppEnv\10.0\Apps\ModBuddy_1.0");
                    if (key != null)
                    {
                        object keyResult = key.GetValue("StubExePath");
                        if (keyResult != null)
                        {
                            string path = keyResult as string;
                            string expectedPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            if (expectedPath != null)
                            {
                                expectedPath += @"\ModBuddy.exe";
                                if (path == expectedPath)
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                }

                return result;
            }
        }

        public bool ExecuteTask()
        {
            string baseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string regConfigPath = baseDirectory + @"\ModBuddy.reg";
            string configFileText = File.ReadAllText(regConfigPath);


            // String values in .reg files escape backslashes, so C:\Tools becomes C:\\Tools before
            // substitution.
            string rootFolder = baseDirectory.Replace(@"\", @"\\");
            configFileText = configFileText.Replace(@"$RootFolder$", rootFolder);

            // The template is left untouched; the filled copy goes to a new temp file.
            string targetMachineFile = Path.GetTempFileName();
            File.WriteAllText(targetMachineFile, configFileText);

            string regedit = @"regedit.exe";
            // For some very strange reason trying to add a 64 bit key in a 64 bit OS fails... but trying to add it to the 32 bit location works
            // Could it be because regedit can't write to them because it's doing 32 bit operations, or is it because regedit.exe is located at C:\Windows\System32
            // Even though that folder is supposed to be doing 64 bit emulation? Sooooo strange...
            if (Environment.Is64BitOperatingSystem)
            {
                string winFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                regedit = winFolder + @"\syswow64\regedit.exe";
            }

            // /s imports without prompting, and the path is quoted in case it holds spaces. The
            // exit code is not read, so the task always reports true.
            Process reg = Process.Start(regedit, "/s \"" + targetMachineFile + "\"");
            reg.WaitForExit();

            return true;
        }
    }
}
