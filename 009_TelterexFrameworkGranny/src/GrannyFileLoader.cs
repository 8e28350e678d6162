using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telterex.Framework.Granny
{
    /// <summary>
    /// The .gr2 side of the proxy. Each native object gets one wrapper, so wrappers compare equal
    /// wherever the same object is reached from.
    /// </summary>
    public class GrannyFileLoader : IGrannyFileLoader
    {
        static readonly List<granny_string_database> databases = new List<granny_string_database>();
        static readonly ConditionalWeakTable<object, object> wrappers = new ConditionalWeakTable<object, object>();

        internal static W Wrap<W>(object native, Func<W> make) where W : class
        {
            return (native == null) ? null : (W)wrappers.GetValue(native, k => make());
        }

        /// <summary>Names "#n" in the file are replaced through the string databases loaded so far.</summary>
        public IGrannyFile LoadGrannyFile(string file)
        {
            granny_file_info info = GrannyReadFileInfo(file);
            lock (databases)
                databases.ForEach(db => GrannyRemapFileStrings(info, db));
            return new GrannyFile(info, file);
        }

        public IGrannyFile CreateEmptyGrannyFile(string file)
        {
            return new GrannyFile(new granny_file_info(), file);
        }

        public bool LoadStringDatabase(string file)
        {
            try
            {
                granny_string_database db = GrannyReadStringDatabase(file);
                lock (databases)
                    databases.Add(db);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
