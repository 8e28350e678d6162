/*
 * Holds one named audio script entry: its script type, optional gain and pitch ranges in raw and
 * converted form, and the sound file paths resolved for it. BuildFiles fills the path list through
 * AddPath, which keeps only paths the virtual space can resolve.
 */
namespace Telterex.Framework.Granny {
    using System.Collections.Generic;
    using System.IO;

    public class SoundEvent {
        public SoundEvent(string name, AudioScriptType type) {
            this.Name = name;
            this.Type = type;
            this.Files = new List<string>();
        }

        public string Name {
            get;
            private set;
        }

        public AudioScriptType Type {
            get;
            private set;
        }

        public List<string> Files {
            get;
            private set;
        }

        public FuzzyFloat Gain {
            get;
            set;
        }

        public FuzzyFloat Pitch {
            get;
            set;
        }

        public Point2 GainRaw {
            get;
            set;
        }

        public Point2 PitchRaw {
            get;
            set;
        }

        /// <summary>
        /// Looks up file.wav first, and only if that is missing probes numbered variants. For an
        /// extensionless name such as sfx/hit it tries sfx/hit-000.wav, sfx/hit-001.wav and so on,
        /// stopping at the first index that does not resolve, so a missing -000 yields no files at
        /// all.
        /// </summary>
        public void BuildFiles(IVirtualSpace space, string file) {
            //   We stop counting when we hit a gap
            if(!this.AddPath(space, Path.ChangeExtension(file, ".wav"))) {
                int index = 0;
                while(this.AddPath(space, Path.ChangeExtension(string.Format("{0}-{1:000}", file, index), ".wav"))) {
                    ++index;
                }
            }
        }

        /// <summary>
        /// Adds the resolved full path and returns true only when FindFullPath gives a non-null
        /// result; otherwise nothing is added.
        /// </summary>
        private bool AddPath(IVirtualSpace space, string path) {
            string fullPath = space.FindFullPath(path);

            if(fullPath != null) {
                this.Files.Add(fullPath);
                return true;
            }
            return false;
        }
    }
}
