using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace CEScripting
{
    /// <summary>
    /// The scripting solution: a folder per script type under ScriptsFolder holding one C# file
    /// per script, named after its class; a new script starts from its sample in the Templates
    /// folder. The assemblies the scripts reference are listed in References.txt. Sources are read
    /// and changed with Roslyn.
    /// </summary>
    public static class Scripting
    {
        public static string ScriptsFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Scripts");

        private static string ReferencesFile => Path.Combine(ScriptsFolder, "References.txt");

        /// <summary>
        /// Names of the classes of the folder's scripts.
        /// </summary>
        public static List<string> GetClassesFromFolder(string folderName)
        {
            string folder = Path.Combine(ScriptsFolder, folderName);
            if (!Directory.Exists(folder))
                return new List<string>();
            return Directory.GetFiles(folder, "*.cs").OrderBy(p => p).SelectMany(p => Classes(File.ReadAllText(p)))
                .Select(p => p.Identifier.Text).ToList();
        }

        /// <summary>
        /// Whether a script of any type has a class of that name (file names ignore case).
        /// </summary>
        public static bool ClassNameExists(string className)
        {
            return FindFile(className) != null;
        }

        public static bool IsValidClassName(string className)
        {
            return SyntaxFacts.IsValidIdentifier(className) && SyntaxFacts.GetKeywordKind(className) == SyntaxKind.None;
        }

        /// <summary>
        /// Creates the script from the template when it does not exist yet.
        /// </summary>
        public static void DocumentLoadNoReturn(string scriptName, string folderName, string templateName)
        {
            GenerateEditor(scriptName, folderName, templateName);
        }

        /// <summary>
        /// The script for editing; it is created from the template (the template's class renamed)
        /// when it does not exist yet, or as an empty class when there is no such template.
        /// </summary>
        public static ScriptDocument GenerateEditor(string scriptName, string folderName, string templateName)
        {
            var document = new ScriptDocument { Name = scriptName, FolderName = folderName, FileName = Path.Combine(ScriptsFolder, folderName, scriptName + ".cs") };
            if (File.Exists(document.FileName))
            {
                document.Text = File.ReadAllText(document.FileName);
                return document;
            }
            string template = Path.Combine(ScriptsFolder, "Templates", templateName + ".cs");
            document.Text = File.Exists(template) ? RenameClass(File.ReadAllText(template), templateName, scriptName) : "public class " + scriptName + "\r\n{\r\n}\r\n";
            DocumentSave(document);
            return document;
        }

        public static void DocumentSave(ScriptDocument document)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(document.FileName));
            File.WriteAllText(document.FileName, document.Text);
        }

        /// <summary>
        /// Saves the script as a new one of that name in the same folder; the document becomes the
        /// new script.
        /// </summary>
        public static void DocumentSaveAs(ScriptDocument document, string newName)
        {
            document.Text = RenameClass(document.Text, document.Name, newName);
            document.Name = newName;
            document.FileName = Path.Combine(Path.GetDirectoryName(document.FileName), newName + ".cs");
            DocumentSave(document);
        }

        /// <summary>
        /// Saves the script (created from the template if missing) as a new one of that name; an
        /// existing script of the new name is kept unless replaceExisting.
        /// </summary>
        public static void DocumentLoadAndSaveAs(string scriptName, string folderName, string templateName, string newName, bool replaceExisting = true)
        {
            if (!replaceExisting && File.Exists(Path.Combine(ScriptsFolder, folderName, newName + ".cs")))
                return;
            DocumentSaveAs(GenerateEditor(scriptName, folderName, templateName), newName);
        }

        /// <summary>
        /// Renames the script's file and class.
        /// </summary>
        public static void UpdateDocumentName(string oldName, string newName)
        {
            string fileName = FindFile(oldName);
            if (fileName == null)
                return;
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(fileName), newName + ".cs"), RenameClass(File.ReadAllText(fileName), oldName, newName));
            if (!string.Equals(oldName, newName, StringComparison.OrdinalIgnoreCase))
                File.Delete(fileName);
        }

        public static void DocumentRemove(string scriptName)
        {
            string fileName = FindFile(scriptName);
            if (fileName != null)
                File.Delete(fileName);
        }

        /// <summary>
        /// Adds the method to the script's class.
        /// </summary>
        public static void AddOverrideMethod(ScriptDocument document, string methodText)
        {
            SyntaxNode root = CSharpSyntaxTree.ParseText(document.Text).GetRoot();
            ClassDeclarationSyntax classNode = root.DescendantNodes().OfType<ClassDeclarationSyntax>().First();
            document.Text = root.ReplaceNode(classNode, classNode.AddMembers(SyntaxFactory.ParseMemberDeclaration(methodText))).ToFullString();
        }

        /// <summary>
        /// The methods a script of the folder can override: the virtual and abstract methods of the
        /// base class its scripts derive from (found among the loaded assemblies), as "Name(" and
        /// the override's signature.
        /// </summary>
        public static Dictionary<string, string> GetAllMethods(string folderName)
        {
            var methods = new Dictionary<string, string>();
            string folder = Path.Combine(ScriptsFolder, folderName);
            string baseName = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.cs").SelectMany(p => Classes(File.ReadAllText(p)))
                .Select(p => p.BaseList?.Types.FirstOrDefault()?.Type.ToString()).FirstOrDefault(p => p != null) : null;
            Type baseType = baseName == null ? null : AppDomain.CurrentDomain.GetAssemblies().SelectMany(p => p.GetExportedTypes())
                .FirstOrDefault(p => p.Name == baseName || p.FullName == baseName);
            if (baseType == null)
                return methods;
            foreach (MethodInfo method in baseType.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(p => (p.IsVirtual || p.IsAbstract) && !p.IsFinal && !p.IsSpecialName && p.DeclaringType != typeof(object)))
            {
                methods[method.Name + "("] = "public override " + TypeName(method.ReturnType) + " " + method.Name + "(" +
                    string.Join(", ", method.GetParameters().Select(p => TypeName(p.ParameterType) + " " + p.Name)) + ")";
            }
            return methods;
        }

        /// <summary>
        /// The assemblies the scripts reference: those of References.txt, the defaults without it.
        /// </summary>
        public static List<AssemblyInfo> GetAllReferences()
        {
            return ReferencePaths().Select(p =>
            {
                AssemblyName name = File.Exists(p) ? AssemblyName.GetAssemblyName(p) : null;
                byte[] token = name?.GetPublicKeyToken();
                return new AssemblyInfo
                {
                    Name = name?.Name ?? Path.GetFileNameWithoutExtension(p),
                    Path = p,
                    Version = name?.Version?.ToString(),
                    PublicKeyToken = token == null ? "" : Convert.ToHexString(token).ToLowerInvariant()
                };
            }).ToList();
        }

        public static void AddReference(string path)
        {
            List<string> paths = ReferencePaths();
            if (!paths.Contains(path, StringComparer.OrdinalIgnoreCase))
                paths.Add(path);
            SaveReferences(paths);
        }

        public static void RemoveReference(string path)
        {
            SaveReferences(ReferencePaths().Where(p => !p.Equals(path, StringComparison.OrdinalIgnoreCase)).ToList());
        }

        /// <summary>
        /// Back to the default references: the runtime and the product's script objects.
        /// </summary>
        public static void DefaultReferencePaths()
        {
            SaveReferences(DefaultReferences());
        }

        private static List<string> DefaultReferences()
        {
            string runtime = typeof(object).Assembly.Location;
            return new List<string> { runtime, Path.Combine(Path.GetDirectoryName(runtime), "System.Runtime.dll"), typeof(Scripting).Assembly.Location };
        }

        private static List<string> ReferencePaths()
        {
            return File.Exists(ReferencesFile) ? File.ReadAllLines(ReferencesFile).Where(p => p.Trim() != "").ToList() : DefaultReferences();
        }

        private static void SaveReferences(List<string> paths)
        {
            Directory.CreateDirectory(ScriptsFolder);
            File.WriteAllLines(ReferencesFile, paths);
        }

        private static IEnumerable<ClassDeclarationSyntax> Classes(string text)
        {
            return CSharpSyntaxTree.ParseText(text).GetRoot().DescendantNodes().OfType<ClassDeclarationSyntax>();
        }

        private static string FindFile(string className)
        {
            return Directory.Exists(ScriptsFolder) ? Directory.GetFiles(ScriptsFolder, "*.cs", SearchOption.AllDirectories)
                .FirstOrDefault(p => Path.GetFileNameWithoutExtension(p).Equals(className, StringComparison.OrdinalIgnoreCase)
                    && !Path.GetFileName(Path.GetDirectoryName(p)).Equals("Templates", StringComparison.OrdinalIgnoreCase)) : null;
        }

        /// <summary>
        /// The source with the class (and its constructors) of the old name renamed.
        /// </summary>
        private static string RenameClass(string text, string oldName, string newName)
        {
            SyntaxNode root = CSharpSyntaxTree.ParseText(text).GetRoot();
            var tokens = root.DescendantTokens().Where(p => p.IsKind(SyntaxKind.IdentifierToken) && p.Text == oldName &&
                (p.Parent is ClassDeclarationSyntax || p.Parent is ConstructorDeclarationSyntax));
            return root.ReplaceTokens(tokens, (p, _) => SyntaxFactory.Identifier(p.LeadingTrivia, newName, p.TrailingTrivia)).ToFullString();
        }

        private static string TypeName(Type type)
        {
            return type == typeof(void) ? "void" : type.IsGenericType
                ? type.Name.Substring(0, type.Name.IndexOf('`')) + "<" + string.Join(", ", type.GetGenericArguments().Select(TypeName)) + ">"
                : type.FullName ?? type.Name;
        }

        /// <summary>
        /// Compiles the document of the class in the script type's folder against the assemblies
        /// loaded in this process and the scripts' references, and returns a new object of the
        /// class. A document that does not compile throws with the compiler's errors.
        /// </summary>
        public static object CreateInstance(string className, string folderName)
        {
            string text = File.ReadAllText(Path.Combine(ScriptsFolder, folderName, className + ".cs"));
            var paths = AppDomain.CurrentDomain.GetAssemblies()
                .Where(p => !p.IsDynamic && !string.IsNullOrEmpty(p.Location))
                .Select(p => p.Location).ToList();
            // The references of the scripts (References.txt) that are not loaded yet are loaded too.
            foreach (string path in ReferencePaths().Where(p => File.Exists(p) && !paths.Any(l => Path.GetFileName(l).Equals(Path.GetFileName(p), StringComparison.OrdinalIgnoreCase))))
                paths.Add(Assembly.LoadFrom(path).Location);
            var references = paths.Select(p => MetadataReference.CreateFromFile(p));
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
