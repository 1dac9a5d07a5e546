/*
 * Wraps a ScriptDocument for an editor view. Text reads and writes the document directly and
 * announces each write through PropertyChanged. SearchText moves the selection to the first exact
 * match. FormatDocumentCommand rewrites the whole text by parsing it with Roslyn and normalising
 * its whitespace; it goes through the Text setter, so the formatted text reaches both the document
 * and any bound view.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using CEScripting;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace CEScriptingUI.ViewModels
{
    /// <summary>
    /// The text of a script in the editor: the found text is selected, the document can be laid
    /// out anew (Roslyn's whitespace normalisation).
    /// </summary>
    public class CodeEditorViewModel : INotifyPropertyChanged
    {
        private readonly ScriptDocument document;

        public CodeEditorViewModel(ScriptDocument document)
        {
            this.document = document;
            FormatDocumentCommand = new FormatCommand(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text
        {
            get { return document.Text; }
            set
            {
                document.Text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
            }
        }

        public int SelectionStart { get; private set; }

        public int SelectionLength { get; private set; }

        public ICommand FormatDocumentCommand { get; }

        /// <summary>
        /// Selects the first occurrence of the text; false when there is none.
        /// </summary>
        public bool SearchText(string text)
        {
            // Ordinal comparison matches exact characters only. An empty search text matches at
            // index 0 and selects nothing, and a null one throws.
            int index = Text.IndexOf(text, StringComparison.Ordinal);
            if (index < 0)
                return false;
            SelectionStart = index;
            SelectionLength = text.Length;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectionStart)));
            return true;
        }

        private class FormatCommand : ICommand
        {
            private readonly CodeEditorViewModel editor;

            public FormatCommand(CodeEditorViewModel editor)
            {
                this.editor = editor;
            }

            /// <summary>
            /// The accessors are empty because CanExecute never changes, so no handler is kept.
            /// </summary>
            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter)
            {
                // Roslyn also parses text with syntax errors, so formatting runs on incomplete
                // scripts too. ToFullString keeps comments and other trivia.
                editor.Text = CSharpSyntaxTree.ParseText(editor.Text).GetRoot().NormalizeWhitespace().ToFullString();
            }
        }
    }
}
