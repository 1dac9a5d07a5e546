using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace CEScripting
{
    /// <summary>
    /// The configuration's scripts: each is a C# document named after its class, in the folder of
    /// its script type under ScriptsFolder, compiled with Roslyn when it runs. Members come with
    /// the parts that use them.
    /// </summary>
    public static class Scripting
    {
        public static string ScriptsFolder { get; set; } = "Scripts";

        public static bool ClassNameExists(string name)
        {
            return Directory.Exists(ScriptsFolder) && Directory.EnumerateFiles(ScriptsFolder, name + ".cs", SearchOption.AllDirectories).Any();
        }

        public static bool IsValidClassName(string name)
        {
            return SyntaxFacts.IsValidIdentifier(name) && SyntaxFacts.GetKeywordKind(name) == SyntaxKind.None;
        }

        public static void DocumentRemove(string name)
        {
            if (Directory.Exists(ScriptsFolder))
                foreach (string file in Directory.EnumerateFiles(ScriptsFolder, name + ".cs", SearchOption.AllDirectories))
                    File.Delete(file);
        }

        /// <summary>
        /// Compiles the document of the class in the script type's folder against the assemblies
        /// loaded in this process and returns a new object of the class. A document that does not
        /// compile throws with the compiler's errors.
        /// </summary>
        public static object CreateInstance(string className, string folderName)
        {
            string text = File.ReadAllText(Path.Combine(ScriptsFolder, folderName, className + ".cs"));
            var references = AppDomain.CurrentDomain.GetAssemblies()
                .Where(p => !p.IsDynamic && !string.IsNullOrEmpty(p.Location))
                .Select(p => MetadataReference.CreateFromFile(p.Location));
            CSharpCompilation compilation = CSharpCompilation.Create("Script_" + className + "_" + Guid.NewGuid().ToString("N"),
                new[] { CSharpSyntaxTree.ParseText(text) }, references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            using (MemoryStream stream = new MemoryStream())
            {
                var result = compilation.Emit(stream);
                if (!result.Success)
                    throw new Exception("Script '" + className + "' does not compile: " + string.Join(Environment.NewLine, result.Diagnostics.Where(p => p.Severity == DiagnosticSeverity.Error)));
                Assembly assembly = Assembly.Load(stream.ToArray());
                Type type = assembly.GetTypes().First(p => p.Name.Equals(className));
                return Activator.CreateInstance(type);
            }
        }
    }
}
