using CEScripting;

namespace CEScriptingUI.ViewModels
{
    /// <summary>
    /// A script open in the editor and the folder (script type) it belongs to.
    /// </summary>
    public class ScriptEditorViewModel
    {
        public ScriptEditorViewModel(ScriptDocument document, string folderName)
        {
            Document = document;
            FolderName = folderName;
            CodeEditorVm = new CodeEditorViewModel(document);
        }

        public ScriptDocument Document { get; }

        public string DocumentName => Document.Name;

        public string FolderName { get; }

        public CodeEditorViewModel CodeEditorVm { get; }

        public string GetDocumentText()
        {
            return Document.Text;
        }
    }
}
