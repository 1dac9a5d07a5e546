// Stand-in for a Kofax Capture folder class (Kofax Capture is not installed on these machines).
namespace Kofax.Capture.Runtime
{
    public class FolderClass
    {
        public string Name { get; set; }

        public List<string> IndexFields { get; } = new List<string>();
    }
}
