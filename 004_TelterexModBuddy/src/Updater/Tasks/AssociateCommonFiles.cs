/*
 * Registers three game file types with the Windows shell, pointing map files at WorldBuilder and
 * project and solution files at ModBuddy. ShouldExecute reads each type's open command from
 * HKEY_CLASSES_ROOT and reports work when any of them differs from the command ExecuteTask would
 * write. Both methods must therefore build the same executable paths and command format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Telterex.ModBuddy.Updater.Tasks
{
    class AssociateCommonFiles : IUpdateWizardTask
    {
        List<IUpdateWizardPage> pages = new List<IUpdateWizardPage>();
        public List<IUpdateWizardPage> Pages
        {
            get { return this.pages; }
        }

        public string Name
        {
            get { return "Associate Common Files"; }
        }

        public bool NeedsElevatedPrivileges
        {
            get { return true; }
        }

        public bool ShouldExecute
        {
            get
            {
                // determine if the file association currently is set...
                string baseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string modBuddyPath = Path.Combine(baseDirectory, "ModBuddy.exe");
                string parentDirectory = Path.GetDirectoryName(baseDirectory);
                // WorldBuilder is looked up under the parent of this assembly's folder, not inside
                // it; for example an assembly in Game\ModBuddy maps to
                // Game\Worldbuilder\x86\WorldBuilder.exe.
                string worldBuilderPath = Path.Combine(parentDirectory, @"Worldbuilder\x86\WorldBuilder.exe");

                // Only the open command is compared; a mismatch or missing entry for any one type
                // triggers a rewrite of all three.
                return  !this.FileAssociationMatches("Civ5Map", worldBuilderPath) ||
                        !this.FileAssociationMatches("Civ5Proj", modBuddyPath) ||
                        !this.FileAssociationMatches("Civ5Sln", modBuddyPath);
            }
        }

        public bool ExecuteTask()
        {
            try
            {
                string baseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string modBuddyPath = Path.Combine(baseDirectory, "ModBuddy.exe");
                string parentDirectory = Path.GetDirectoryName(baseDirectory);
                string worldBuilderPath = Path.Combine(parentDirectory, @"Worldbuilder\x86\WorldBuilder.exe");
                this.CreateFileAssociation(".Civ5Map", "Civ5Map", "Civilization V Map", worldBuilderPath);
                this.CreateFileAssociation(".Civ5Proj", "Civ5Proj", "Civilization V Project", modBuddyPath);
                this.CreateFileAssociation(".Civ5Sln", "Civ5Sln", "Civilization V Solution", modBuddyPath);
            }
            catch (Exception)
            {
                // Any failure, such as a denied registry write, yields false; associations written
                // before the failure stay in place.
                return false;
            }

            return true;
        }

        /// <summary>
        /// extension is the dotted extension and progId the ProgID it names. The icon is index
        /// 0 of the executable, and the open command passes the file as quoted %1.
        /// </summary>
        private void CreateFileAssociation(string extension, string progId, string description, string path)
        {
            // The extension key's default value names the ProgID, whose own key holds the
            // description, icon and open command.
            RegistryKey key = Registry.ClassesRoot.CreateSubKey(extension);
            key.SetValue(string.Empty, progId);
            key.Close();

            key = Registry.ClassesRoot.CreateSubKey(progId);
            key.SetValue(string.Empty, description);
            RegistryKey subKey = key.CreateSubKey("DefaultIcon");
            subKey.SetValue(string.Empty, string.Format("{0},0", path));
            subKey.Close();
            subKey = key.CreateSubKey(@"shell\open\command");
            subKey.SetValue(string.Empty, string.Format("\"{0}\" \"%1\"", path));
            subKey.Close();
            key.Close();
        }

        private bool FileAssociationMatches(string progId, string path)
        {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(string.Format(@"{0}\shell\open\command", progId), false);
            if(key != null)
            {
                string result = key.GetValue(string.Empty) as string;
                if(!string.IsNullOrWhiteSpace(result))
                {
                    // The comparison is exact and case-sensitive, so a path that differs only in
                    // case or format counts as a mismatch.
                    return result.Equals(string.Format("\"{0}\" \"%1\"", path));
                }
            }

            // A missing key or a blank command also counts as not matching, so a machine without
            // these associations gets them written.
            return false;
        }
    }
}
