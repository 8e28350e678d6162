using System;
using System.IO;

namespace WorldBuilder
{
    public static class StringExtensions
    {
        public static bool UsesPathExtension(this String path, String extension)
        {
            // True when the path's extension, dot included, equals extension ignoring case; e.g.
            // "a.CIV5MAP" matches ".Civ5Map".
            return Path.GetExtension(path).Equals(extension, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
