namespace CEScripting
{
    /// <summary>
    /// A script as the editor holds it: its class name, folder, file and text.
    /// </summary>
    public class ScriptDocument
    {
        public string Name { get; set; }

        public string FolderName { get; set; }

        public string FileName { get; set; }

        public string Text { get; set; }
    }
}
