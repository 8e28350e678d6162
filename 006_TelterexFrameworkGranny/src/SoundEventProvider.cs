/*
 * Loads sound event and sound variable definitions from XML files found through the virtual space,
 * and plays or stops sounds when triggers fire. ScanSounds first fills the SoundID-to-filename map
 * from define files, then reads the 2D and 3D script files, resolving each script's SoundID
 * through that map into .wav paths, so defines must be read before scripts. Content package files
 * are layered after the base files. A watcher on the variable file's folder reruns both scans on
 * XML changes and raises XmlScriptsChanged. Event names have their $(name) macros expanded before
 * they go to the graphics service.
 */
namespace Telterex.Framework.Granny {
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class SoundEventProvider : Telterex.Framework.Trigger.ITriggerHandler {
        /// <summary>
        /// Looked up both to read sound variables and to pick the folder the watcher observes.
        /// </summary>
        private const string soundVariableFile = "SoundVariableDefines.xml";

        /// <summary>
        /// Both scans run before the watcher exists, and the default tier is Large; if the variable
        /// file cannot be found, no watcher is created and later XML edits are not picked up
        /// automatically.
        /// </summary>
        public SoundEventProvider() {
            this.SoundDefines = new Dictionary<string, string>();
            this.SoundEvents = new List<SoundEvent>();
            this.SoundVariables = new List<SoundVariable>();
            this.SoundTier = Trigger.SoundTier.Large;
            this.ScanSounds();
            this.ScanSoundVariables();
            var space = Context.Get<IVirtualSpace>();
            var file = space.FindItem(SoundEventProvider.soundVariableFile) as IVirtualFile;
            if(file != null) {
                // The filter covers every .xml file in that folder, not only the variable file, so
                // a change to any of them causes a full rescan.
                this.xmlWatcher = new FileSystemWatcher(Path.GetDirectoryName(file.FullPath), "*.xml");
                this.xmlWatcher.Changed += this.xmlWatcher_Changed;
                this.xmlWatcher.Created += this.xmlWatcher_Changed;
                this.xmlWatcher.EnableRaisingEvents = true;
            }
        }

        FileSystemWatcher xmlWatcher;

        /// <summary>
        /// Serialises rescans started by watcher events, which can arrive on worker threads; direct
        /// calls to ScanSounds or ScanSoundVariables do not take this lock.
        /// </summary>
        private readonly object scanLock = new object();

        public event EventHandler XmlScriptsChanged;

        protected virtual void OnXmlScriptsChanged(EventArgs e) {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler handler = this.XmlScriptsChanged;
            if(handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Each Changed or Created event does a full rescan of sounds and variables, then raises
        /// XmlScriptsChanged outside the lock with the watcher's arguments.
        /// </summary>
        private void xmlWatcher_Changed(object sender, FileSystemEventArgs e) {
            lock(this.scanLock) {
                this.ScanSounds();
                this.ScanSoundVariables();
            }
            this.OnXmlScriptsChanged(e);
        }

        public List<SoundEvent> SoundEvents {
            get;
            private set;
        }

        public List<SoundVariable> SoundVariables {
            get;
            private set;
        }

        public Dictionary<string, string> SoundDefines {
            get;
            private set;
        }


        public Trigger.SoundTier SoundTier {
            get;
            set;
        }

        /// <summary>
        /// Clears both collections before reloading, so readers see empty or partial lists while a
        /// scan runs. Any exception stops the rest of the scan and is reported rather than thrown,
        /// leaving whatever was collected up to that point.
        /// </summary>
        public void ScanSounds() {
            this.SoundEvents.Clear();
            this.SoundDefines.Clear();

            var space = Context.Get<IVirtualSpace>();
            try {
                IVirtualFile soundDefines = space.FindItem("AudioDefines.xml") as IVirtualFile;
                IVirtualFile scripts2d = space.FindItem("Audio2DScripts.xml") as IVirtualFile;
                IVirtualFile scripts3d = space.FindItem("Audio3DScripts.xml") as IVirtualFile;

                // Defines come first because CollectScript looks up each script's SoundID in
                // SoundDefines; a script read before its define gets no files.
                this.CollectSounds(soundDefines);
                this.CollectScript(scripts2d, AudioScriptType.Sound2d, space);
                this.CollectScript(scripts3d, AudioScriptType.Sound3d, space);

                //  collect all content package files too
                if(ContentPackageManager.PackageCount == 0) {
                    // Discovery runs only while the package count is zero, so later rescans reuse
                    // the packages already found.
                    ContentPackageManager.FindPackages();
                }

                // One list is reused for the three package queries and cleared between them.
                System.Collections.Generic.ICollection<string> packageFiles = new System.Collections.Generic.List<string>();
                // Package defines are added after the base files. A SoundID already present takes
                // the file given by the later define.
                ContentPackageManager.GetAllPackageFiles("AudioDefines", ref packageFiles, true);

                // Entries the virtual space cannot resolve as a file are skipped without any
                // report.
                foreach(string file in packageFiles) {
                    IVirtualFile packageFile = space.FindItem(file) as IVirtualFile;
                    if(packageFile != null)
                        this.CollectSounds(packageFile);
                }

                packageFiles.Clear();
                ContentPackageManager.GetAllPackageFiles("AudioScripts2D", ref packageFiles, true);

                // Package scripts are appended after the base scripts without any check for
                // duplicates, so a ScriptID present in both appears twice in SoundEvents.
                foreach(string file in packageFiles) {
                    IVirtualFile packageFile = space.FindItem(file) as IVirtualFile;
                    if(packageFile != null)
                        this.CollectScript(packageFile, AudioScriptType.Sound2d, space);
                }

                packageFiles.Clear();
                ContentPackageManager.GetAllPackageFiles("AudioScripts3D", ref packageFiles, true);

                foreach(string file in packageFiles) {
                    IVirtualFile packageFile = space.FindItem(file) as IVirtualFile;
                    if(packageFile != null)
                        this.CollectScript(packageFile, AudioScriptType.Sound3d, space);
                }

                //  sort sound events by name
                this.SoundEvents.Sort(
                    (SoundEvent a, SoundEvent b) => {
                        // The comparison ignores case, and List.Sort is not stable, so entries
                        // with equal names may end up in any order.
                        return string.Compare(a.Name, b.Name, true);
                    });
            }
            catch(Exception ex) {

                ErrorHandling.Error(ex, "Error loading sound event id's");
            }
        }

        /// <summary>
        /// Reads variables/variable elements, each with a name attribute and value children, and
        /// keeps each variable's non-empty value texts in document order. A missing file is logged
        /// as an error and leaves the list empty.
        /// </summary>
        public void ScanSoundVariables() {
            this.SoundVariables.Clear();
            var space = Context.Get<IVirtualSpace>();
            try {
                IVirtualFile variableDefines = space.FindItem(SoundEventProvider.soundVariableFile) as IVirtualFile;
                if(variableDefines == null) {
                    string baseName = Path.GetFileName(SoundEventProvider.soundVariableFile);
                    ExceptionLogger.Log("Couldn't find " + baseName, "Missing file " + baseName, ValidationResultLevel.Error);
                    return;
                }

                var xml = new XmlDoc(variableDefines.FullPath);
                var variableNode = xml.Find("variables");
                variableNode = xml.Child(variableNode, "variable");

                while(variableNode != null) {
                    string name = xml.GetAttrib(variableNode, "name");
                    var soundVariable = new SoundVariable(name);
                    var value = xml.Child(variableNode, "value");

                    while(value != null) {
                        string valueText = xml.GetText(value);

                        // Empty value elements are dropped, so a variable can end with no values;
                        // it is still added, with only a warning.
                        if(!string.IsNullOrEmpty(valueText)) {
                            soundVariable.Values.Add(valueText);
                        }
                        value = xml.Sibling(value, "value");
                    }

                    if(soundVariable.Values.Count == 0) {
                        ExceptionLogger.Log("Missing Sound Variable Values: " + name, "Sound Variable does not contain any values", ValidationResultLevel.Warning);
                    }

                    this.SoundVariables.Add(soundVariable);
                    variableNode = xml.Sibling(variableNode, "variable");
                }
            }
            catch(Exception ex) {
                ErrorHandling.Error(ex, "Error loading sound variables");
            }
        }

        /// <summary>
        /// Stores each SoundData's Filename under its SoundID, so a repeated ID keeps the last one
        /// read. It then recurses into each IncludeXmlFile name resolved through the virtual space,
        /// with unresolved includes stopped by the null check above. Because includes are read
        /// after the file's own entries, an included define replaces a same-ID entry in the
        /// including file.
        /// </summary>
        private void CollectSounds(IVirtualFile soundFile) {
            if(soundFile == null)
                return;

            var space = Context.Get<IVirtualSpace>();
            var xml = new XmlDoc(soundFile.Stream);
            var datas = xml.Find("SoundDatas");
            datas = xml.Child(datas, "SoundData");

            while(datas != null) {
                string id = xml.GetText(datas, "SoundID");
                string filename = xml.GetText(datas, "Filename");
                this.SoundDefines[id] = filename;
                datas = xml.Sibling(datas, "SoundData");
            }

            //  Includes
            datas = xml.Find("IncludeXmlFiles");
            datas = xml.Child(datas, "IncludeXmlFile");

            while(datas != null) {
                var file = space.FindItem(xml.GetText(datas)) as IVirtualFile;
                this.CollectSounds(file);
                datas = xml.Sibling(datas, "IncludeXmlFile");
            }
        }

        /// <summary>
        /// The element name comes from the script type's DataName, with entries read as children of
        /// that name under a parent with "s" appended: a data name X means entries are X elements
        /// inside an Xs element.
        /// </summary>
        private void CollectScript(IVirtualFile scriptFile, AudioScriptType type, IVirtualSpace space) {
            if(scriptFile == null)
                return;
            var xml = new XmlDoc(scriptFile.Stream);
            string root = DataNameAttribute.GetDataName(type);
            var node = xml.Find(root + "s");
            node = xml.Child(node, root);

            while(node != null) {
                // Every entry becomes an event even when its volume or pitch fails to parse or its
                // SoundID has no define; such an event leaves Gain or Pitch unset and its file
                // list empty.
                SoundEvent evt = new SoundEvent(xml.GetText(node, "ScriptID"), type);
                string minVolume;
                string maxVolume;
                try {
                    minVolume = xml.GetText(node, "iMinVolume");
                    maxVolume = xml.GetText(node, "iMaxVolume");

                    if(!string.IsNullOrEmpty(minVolume) && !string.IsNullOrEmpty(maxVolume)) {
                        evt.GainRaw = new Point2(Convert.ToInt32(minVolume), Convert.ToInt32(maxVolume));
                        // Volumes are integer percentages: iMinVolume 80 and iMaxVolume 100 give a
                        // gain range of 0.8 to 1.0. Both fields must be non-empty, or neither the
                        // raw nor the converted gain is set.
                        evt.Gain = new FuzzyFloat(evt.GainRaw.X / 100.0f, evt.GainRaw.Y / 100.0f);
                    }
                }
                catch(Exception ex) {
                    // A non-numeric volume is reported, and reading continues with the pitch
                    // fields of the same entry.
                    ErrorHandling.Error(ex);
                }

                string pitchDown;
                string pitchUp;
                try {
                    pitchDown = xml.GetText(node, "iPitchChangeDown");
                    pitchUp = xml.GetText(node, "iPitchChangeUp");

                    if(!string.IsNullOrEmpty(pitchDown) && !string.IsNullOrEmpty(pitchUp)) {
                        evt.PitchRaw = new Point2(Convert.ToInt32(pitchDown), Convert.ToInt32(pitchUp));
                        // Pitch limits are whole semitone offsets, down and up, each converted by
                        // MathEx.Semitone into one bound of the pitch range.
                        evt.Pitch = new FuzzyFloat(MathEx.Semitone(evt.PitchRaw.X), MathEx.Semitone(evt.PitchRaw.Y));
                    }
                }
                catch(Exception ex) {
                    ErrorHandling.Error(ex);
                }

                string resourcePath;
                // The script's SoundID selects a resource name from SoundDefines, and BuildFiles
                // turns that name into resolved .wav paths.
                if(this.SoundDefines.TryGetValue(xml.GetText(node, "SoundID"), out resourcePath)) {
                    evt.BuildFiles(space, resourcePath);
                }

                this.SoundEvents.Add(evt);
                node = xml.Sibling(node, root);
            }

            //  Includes
            node = xml.Find("IncludeXmlFiles");
            // Included script files are read with the same script type, and their events are
            // appended after this file's events.
            node = xml.Child(node, "IncludeXmlFile");
            while(node != null) {
                var file = space.FindItem(xml.GetText(node)) as IVirtualFile;
                this.CollectScript(file, type, space);
                node = xml.Sibling(node, "IncludeXmlFile");
            }
        }

        /// <summary>
        /// Only GrannyTriggerSound triggers are handled. A trigger tier of None passes on any
        /// provider, and any other tier must equal SoundTier. A stop trigger is recognised only
        /// after the sound cast succeeds, so it must also be a GrannyTriggerSound to reach that
        /// check.
        /// </summary>
        public void ActivateTrigger(Telterex.Framework.Trigger.ITrigger trigger) {

            var soundTrigger = trigger as Granny.Trigger.GrannyTriggerSound;
            if(soundTrigger == null)
                return;

            if(soundTrigger.SoundTier != Granny.Trigger.SoundTier.None &&
                soundTrigger.SoundTier != this.SoundTier) {
                return;
            }

            if(trigger as Granny.Trigger.GrannyTriggerStopSound != null)
                this.StopSound(soundTrigger.Event);
            else
                this.PlayScriptSound(soundTrigger.Event);
        }

        public bool EventNameExist(string eventName) {
            // Uses culture-sensitive, case-sensitive CompareTo, unlike the case-insensitive sort,
            // and does not expand macros in eventName.
            return this.SoundEvents.Find(a => { return a.Name.CompareTo(eventName) == 0; }) != null;
        }

        /// <summary>
        /// Keeps replacing the first $(name) with the matching variable's Default until none
        /// remain. It stops and returns the partly expanded text at the first unclosed $( or
        /// unknown name, even if later macros are known. Replace swaps every copy at once: with
        /// variable area defaulting to cave, step_$(area)_$(area) becomes step_cave_cave. A Default
        /// that contains $(...) itself is expanded on the next pass.
        /// </summary>
        public string ExpandEventName(string eventName) {
            for(; ; ) {
                int variableStart = eventName.IndexOf("$(");
                if(variableStart == -1)
                    break;
                int variableEnd = eventName.IndexOf(')', variableStart);

                if(variableEnd == -1)
                    break;
                string fullMacro = eventName.Substring(variableStart, variableEnd - variableStart + 1);
                // For a$(x)b, variableStart 1 and variableEnd 4 give fullMacro $(x) and macro x.
                string macro = eventName.Substring(variableStart + 2, variableEnd - variableStart - 2);

                var candidate = this.SoundVariables.Find(a => { return a.Name.CompareTo(macro) == 0; });
                if(candidate == null)
                    break;

                eventName = eventName.Replace(fullMacro, candidate.Default);
            }

            return eventName;
        }

        /// <summary>
        /// Stops the sound tracked under the expanded name through the graphics service taken from
        /// Context.
        /// </summary>
        public void StopSound(string eventName) {
            eventName = this.ExpandEventName(eventName);
            //  stop the sound
            FirePlace.IFireGraphics fireGraphics = Context.Get<FirePlace.IFireGraphics>();

            fireGraphics.StopTrackedSound(eventName);
        }

        /// <summary>
        /// Macros are expanded first, so the graphics service receives the concrete event name,
        /// never the $(...) form.
        /// </summary>
        public void PlayScriptSound(string eventName) {
            eventName = this.ExpandEventName(eventName);
        
            //  play the sound
            FirePlace.IFireGraphics fireGraphics = Context.Get<FirePlace.IFireGraphics>();
            fireGraphics.PlayScriptSound(eventName);
        }
    }
}
