/*
 * Declares a contract exposing a settable DGE file path and string form.
 */
namespace FireGraphics.Scripts
{
    public interface IMissingDGEEntry
    {
        string DGEFile { get; set; }

        string ToString();
    }
}
