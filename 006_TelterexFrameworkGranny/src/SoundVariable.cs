/*
 * Holds a named sound variable and its allowed values for macro substitution, with a default that
 * is the explicit value if set, otherwise the first listed value.
 */
namespace Telterex.Framework.Granny {
    using System.Collections.Generic;

    public class SoundVariable {
        public SoundVariable(string name) {
            Name = name;
            Values = new List<string>();
        }

        public string Name {
            get;
            private set;
        }

         public List<string> Values {
             get;
             private set;
         }
         private string defaultValue = null;
        public string Default {
            get {
                // With no explicit default and values cave, forest, Default returns cave; setting
                // null brings back that fallback.
                return this.defaultValue ?? Values[0];
            }
            set {
                this.defaultValue = value;
            }
        }

        public override string ToString() {
            return this.Name;
        }
    }
}
