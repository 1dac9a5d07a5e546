// Stand-in for a Kofax Capture document class (Kofax Capture is not installed on these machines).
namespace Kofax.Capture.Runtime
{
    public class DocumentClass
    {
        public string Name { get; set; }

        public List<string> IndexFields { get; } = new List<string>();

        public List<string> FormTypes { get; } = new List<string>();
    }
}
