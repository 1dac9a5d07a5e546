/*
 * Edits a simple formatter. Boolean switches and character strings forward to FieldFormatterSimple
 * and notify only on a real change. ReplaceChars converts between one semicolon-separated string
 * and the settings list. A context menu offers the template functions that can be inserted into a
 * format.
 */
using CECommonUI;
using CEActValidation.Settings.FieldFormatters;
using System.Linq;

namespace SolveRia
{
    public class FieldFormatterSimpleViewModel : FieldFormatterBaseViewModel
    {
        public FieldFormatterSimpleViewModel(FieldFormatterBase item) : base(item)
        {
        }

        /// <summary>
        /// Gives null when Item is not a FieldFormatterSimple, and every accessor below would then
        /// throw.
        /// </summary>
        public FieldFormatterSimple Settings => (Item is FieldFormatterSimple) ? Item as FieldFormatterSimple : null;

        public bool RemoveSpaces
        {
            get
            {
                return Settings.RemoveSpaces;
            }
            set
            {
                if (Settings.RemoveSpaces != value)
                {
                    Settings.RemoveSpaces = value;
                    OnPropertyChanged(nameof(RemoveSpaces));
                }
            }
        }

        public bool CheckRemoveChars
        {
            get
            {
                return Settings.CheckRemoveChars;
            }
            set
            {
                if (Settings.CheckRemoveChars != value)
                {
                    Settings.CheckRemoveChars = value;
                    OnPropertyChanged(nameof(CheckRemoveChars));
                }
            }
        }

        public bool CheckRemoveExceptChars
        {
            get
            {
                return Settings.CheckRemoveExceptChars;
            }
            set
            {
                if (Settings.CheckRemoveExceptChars != value)
                {
                    Settings.CheckRemoveExceptChars = value;
                    OnPropertyChanged(nameof(CheckRemoveExceptChars));
                }
            }
        }

        public bool CheckReplaceChars
        {
            get
            {
                return Settings.CheckReplaceChars;
            }
            set
            {
                if (Settings.CheckReplaceChars != value)
                {
                    Settings.CheckReplaceChars = value;
                    OnPropertyChanged(nameof(CheckReplaceChars));
                }
            }
        }

        public string RemoveChars
        {
            get
            {
                return Settings.RemoveChars;
            }
            set
            {
                // The null test avoids calling Equals on a null stored string. A null stored value
                // is always replaced and always notified.
                if (Settings.RemoveChars == null || !Settings.RemoveChars.Equals(value))
                {
                    Settings.RemoveChars = value;
                    OnPropertyChanged(nameof(RemoveChars));
                }
            }
        }

        public string RemoveExceptChars
        {
            get
            {
                return Settings.RemoveExceptChars;
            }
            set
            {
                if (Settings.RemoveExceptChars == null || !Settings.RemoveExceptChars.Equals(value))
                {
                    Settings.RemoveExceptChars = value;
                    OnPropertyChanged(nameof(RemoveExceptChars));
                }
            }
        }

        public string ReplaceChars
        {
            get
            {
                // Shows the list as one string, so a list of "a" and "b" reads as "a;b" and an
                // empty list reads as "".
                return string.Join(";", Settings.ReplaceChars);
            }
            set
            {
                try
                {
                    // A null value is ignored and raises no notification. Split keeps empty
                    // pieces, so "a;b;" becomes "a", "b" and an empty string.
                    if (value != null)
                    {
                        Settings.ReplaceChars = value.Split(";").ToList();
                        // Notifies on every non-null assignment, even when the text is unchanged.
                        OnPropertyChanged("ReplaceChars");
                    }
                }
                catch (Exception)
                {                                        
                    // Any exception while splitting or notifying is shown as a popup, with the
                    // formatter's name in the title.
                    MessageHandler.SendPopupError(String.Format(SolveRia.Properties.Resources.Message_FieldFormatter_Title, Settings.Name),
                        SolveRia.Properties.Resources.Message_Error_FieldFormatterInvalid);
                }
            }
        }

        public string OutputFormat
        {
            get
            {
                return Settings.OutputFormat;
            }
            set
            {
                if (Settings.OutputFormat == null || !Settings.OutputFormat.Equals(value))
                {
                    Settings.OutputFormat = value;
                    OnPropertyChanged(nameof(OutputFormat));
                }
            }
        }

        /// <summary>
        /// Clearing first keeps repeated calls from duplicating entries. Each of the eight entries
        /// pairs a sample call such as LEFT(1) with a template using named parameters such as
        /// {LEFT(Count)}. All of them are handled by RunContextCommand.
        /// </summary>
        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{LEFT(1)}", @"{LEFT(Count)}", RunContextCommand));
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{RIGHT(1)}", @"{RIGHT(Count)}", RunContextCommand));
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{MID(1)}", @"{MID(StartIndex)}", RunContextCommand));
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{MID(1,5)}", @"{MID(StartIndex,Length)}", RunContextCommand));
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{LEADINGZERO(10)}", @"{LEADINGZERO(Length)}", RunContextCommand));
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{UCASE()}", @"{UCASE()}", RunContextCommand));
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{LCASE()}", @"{LCASE()}", RunContextCommand));
            ContextMenuItems.Add(new ContextMenuItem(@"FIELDSFORMAT{NCASE()}", @"{NCASE()}", RunContextCommand));
        }
    }    
}
