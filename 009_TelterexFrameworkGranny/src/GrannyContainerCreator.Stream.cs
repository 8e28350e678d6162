/*
 * Reads and writes animation graph files through the native Granny file calls.
 */
using System.IO;

namespace Telterex.Framework.Granny
{
    public partial class GrannyContainerCreator
    {
        /// <summary>Reads a whole .dge from the stream (and closes it) into a new container.</summary>
        public virtual unsafe IGrannyAnimGraph LoadAnimGraph(Stream stream)
        {
            byte[] bytes;
            // The stream is buffered whole because the native reader takes a pointer and a length.
            // The using disposes the caller's stream even if the copy throws.
            using (stream)
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                bytes = memory.ToArray();
            }

            granny_file* file;
            fixed (byte* p = bytes)
                file = GrannyReadEntireFileFromMemory(bytes.Length, p);
            granny_dag2_info* info = GrannyGetDag2Info(file);
            // A file with no dag info is freed and rejected.
            if (info == null)
            {
                GrannyFreeFile(file);
                throw new InvalidDataException("Not an animation graph file");
            }

            GrannyContainer c = new GrannyContainer();
            // The container gets the native file through Attach, and Load then builds its own dag
            // from the info.
            c.Attach(file, info);
            c.Load(info);
            return c;
        }

        public virtual unsafe void SaveAnimGraph(IGrannyAnimGraph container, string file)
        {
            // The container must be a GrannyContainer. A failed write throws IOException naming
            // the path.
            if (!GrannyWriteDag2ToFile(((GrannyContainer)container).get_dag(), file))
                throw new IOException("Unable to write " + file);
        }
    }
}
