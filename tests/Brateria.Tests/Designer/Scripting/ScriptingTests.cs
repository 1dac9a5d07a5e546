/*
 * Drives CEScripting.Scripting the way the scripting screen does. The tests create scripts from
 * templates or as empty classes, rename, remove and save scripts under another name, check class
 * names, and manage assembly references. The scripts folder is a static setting, so each test
 * first calls NewSolution to point it at a fresh temporary folder. When asked, NewSolution also
 * copies in the templates found next to the test assembly.
 */
using CEScripting;
using Xunit;

namespace Brateria.Tests.Designer.Scripting
{
    // The scripting screen creates, renames and removes scripts through CEScripting.Scripting: one
    // C# file per script in its type's folder, named after its class.
    [Collection("Configuration")]
    public class ScriptingTests
    {
        /// <summary>
        /// A new scripts folder; with templates, it holds the designer's, as the build puts them
        /// beside the program.
        /// </summary>
        internal static string NewSolution(bool templates = false)
        {
            // Assigns the static folder and keeps the path in one step; every later Scripting call
            // in the test works inside that folder.
            string folder = CEScripting.Scripting.ScriptsFolder = Directory.CreateTempSubdirectory().FullName;
            if (templates)
            {
                Directory.CreateDirectory(Path.Combine(folder, "Templates"));
                foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Scripts", "Templates")))
                    File.Copy(file, Path.Combine(folder, "Templates", Path.GetFileName(file)));
            }
            return folder;
        }

        [Fact]
        public void ScriptIsCreatedFromItsTemplateRenamedAndRemoved()
        {
            string folder = NewSolution();
            Directory.CreateDirectory(Path.Combine(folder, "Templates"));
            // A minimal template whose class name also appears in its constructor, so the test can
            // see both renamed.
            File.WriteAllText(Path.Combine(folder, "Templates", "SampleFlowCondition.cs"),
                "public class SampleFlowCondition\n{\n    public SampleFlowCondition() { }\n    public bool Evaluate() { return true; }\n}\n");

            CEScripting.Scripting.DocumentLoadNoReturn("CheckAmount", "FlowConditions", "SampleFlowCondition");
            Assert.Equal(new[] { "CheckAmount" }, CEScripting.Scripting.GetClassesFromFolder("FlowConditions"));
            Assert.Contains("public CheckAmount() { }", File.ReadAllText(Path.Combine(folder, "FlowConditions", "CheckAmount.cs")));
            // Lower case still finds the class, so the existence check ignores case.
            Assert.True(CEScripting.Scripting.ClassNameExists("checkamount"));

            CEScripting.Scripting.UpdateDocumentName("CheckAmount", "CheckTotal");
            // Renaming replaces the file, leaving only the new one in the folder.
            Assert.Equal(new[] { "CheckTotal.cs" }, Directory.GetFiles(Path.Combine(folder, "FlowConditions")).Select(Path.GetFileName));
            Assert.Contains("public class CheckTotal", File.ReadAllText(Path.Combine(folder, "FlowConditions", "CheckTotal.cs")));

            CEScripting.Scripting.DocumentRemove("CheckTotal");
            Assert.Empty(CEScripting.Scripting.GetClassesFromFolder("FlowConditions"));
            Assert.False(CEScripting.Scripting.ClassNameExists("CheckTotal"));
        }

        [Fact]
        public void EveryTemplateTheDesignerNamesMakesAScriptThatCompiles()
        {
            string folder = NewSolution(true);
            string[] templates = Directory.GetFiles(Path.Combine(folder, "Templates")).Select(Path.GetFileNameWithoutExtension).ToArray();

            // The number of templates shipped with the build; it has to change whenever a template
            // is added or removed.
            Assert.Equal(15, templates.Length);
            foreach (string template in templates)
            {
                CEScripting.Scripting.DocumentLoadNoReturn("New" + template, "Tests", template);
                // Getting an instance whose type bears the new script's name shows the template
                // was turned into a class under that name and built.
                Assert.Equal("New" + template, CEScripting.Scripting.CreateInstance("New" + template, "Tests").GetType().Name);
            }
        }

        [Fact]
        public void ScriptWithoutTemplateIsAnEmptyClassAndEditsAreSaved()
        {
            string folder = NewSolution();
            // No Templates folder exists here, so the document starts as an empty class named
            // Helpers in GlobalFunctions.
            ScriptDocument document = CEScripting.Scripting.GenerateEditor("Helpers", "GlobalFunctions", "SampleGlobal");

            CEScripting.Scripting.AddOverrideMethod(document, "public static int Twice(int value) { return value * 2; }");
            // Save As writes the edited document under the new class name. The document then
            // refers to MoreHelpers.cs, while Helpers.cs stays without the method.
            CEScripting.Scripting.DocumentSaveAs(document, "MoreHelpers");

            Assert.Equal(new[] { "Helpers", "MoreHelpers" }, CEScripting.Scripting.GetClassesFromFolder("GlobalFunctions"));
            Assert.Contains("Twice", File.ReadAllText(document.FileName));
            Assert.DoesNotContain("Twice", File.ReadAllText(Path.Combine(folder, "GlobalFunctions", "Helpers.cs")));
        }

        [Theory]
        [InlineData("CheckAmount", true)]
        [InlineData("2ndCheck", false)]
        [InlineData("class", false)]
        public void ScriptNamesMustBeClassNames(string name, bool valid)
        {
            Assert.Equal(valid, CEScripting.Scripting.IsValidClassName(name));
        }

        [Fact]
        public void ReferencesAreAddedRemovedAndDefaulted()
        {
            NewSolution();
            // The number of references a new scripts folder starts with, used as the baseline
            // below.
            int defaults = CEScripting.Scripting.GetAllReferences().Count;
            string path = typeof(Xunit.Assert).Assembly.Location;

            CEScripting.Scripting.AddReference(path);
            AssemblyInfo added = CEScripting.Scripting.GetAllReferences().Last();
            Assert.Equal(("xunit.assert", path), (added.Name, added.Path));
            Assert.Equal("8d05b1bb7a6fdb6c", added.PublicKeyToken);

            CEScripting.Scripting.RemoveReference(path);
            Assert.Equal(defaults, CEScripting.Scripting.GetAllReferences().Count);
            CEScripting.Scripting.AddReference(path);
            // Resetting to defaults drops the re-added reference again, bringing the count back to
            // the baseline.
            CEScripting.Scripting.DefaultReferencePaths();
            Assert.Equal(defaults, CEScripting.Scripting.GetAllReferences().Count);
        }
    }
}
