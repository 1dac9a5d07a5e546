// Stand-in for a Kofax Capture batch class (Kofax Capture is not installed on these machines).
namespace Kofax.Capture.Runtime
{
    public class BatchClass
    {
        public string Name { get; set; }

        public int Priority { get; set; }

        public List<string> IndexFields { get; } = new List<string>();

        public List<DocumentClass> DocumentClasses { get; } = new List<DocumentClass>();

        public List<FolderClass> FolderClasses { get; } = new List<FolderClass>();
    }
}
