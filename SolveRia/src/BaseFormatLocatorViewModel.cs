/*
 * Edits a locator's search patterns through an observable collection of pattern view models that
 * mirrors Locator.Patterns. A collection-change handler copies adds and removes back to the
 * locator's list. Context-menu commands add, copy or remove patterns and attach or detach a
 * dictionary. ShowMatchingPatterns runs each enabled pattern over sample text, highlights the hits
 * and builds a summary. ProcessResultsFile marks alternatives against expected values from a
 * semicolon-separated file.
 */
namespace SolveRia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using CECommon;
    using CECommon.Interfaces;
    using CECommonUI;
    using VeltaRio;
    using VeltaRio.Settings;
    using static VeltaRio.OcrReader;
    using VeltaRio.Settings.ExtractionTypes;
    using Telerik.Windows.Data;
    using CECommon.Structures;
    using System.IO;

    public class BaseFormatLocatorViewModel : BaseLocatorViewModel
    {
        #region --  attributes  --

        private ProfileStringSelectViewModel recognitionSettingsVm;
        private RadObservableCollection<LocatorPatternViewModel> patterns;
        private LocatorPatternViewModel selectedPattern;
        private string matchValue;

        #endregion

        #region --  constructor  --

        /// <summary>
        /// The exclude-pattern and filter view models are built over the same locator this view
        /// model edits.
        /// </summary>
        public BaseFormatLocatorViewModel(BaseLocator locator) : base(locator)
        {
            LocatorExcludePatternsVm = new LocatorExcludePatternsViewModel(locator);
            LocatorFilterVm = new LocatorFilterViewModel(locator);
        }

        /// <summary>
        /// Keeps Locator.Patterns in the same order as Patterns, and only the first changed item is
        /// handled. Reset is ignored, and any other action, such as Move or Replace, throws.
        /// </summary>
        private void patterns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // For an appended item the index is the last position, so with three patterns
                    // a new one lands at index 3 in both lists.
                    int index = Patterns.IndexOf(e.NewItems[0] as LocatorPatternViewModel);
                    List<IExtractionPattern> localPatterns = Locator.Patterns;
                    // Removing first avoids a duplicate if the pattern is already in the list, and
                    // does nothing otherwise.
                    localPatterns.Remove((e.NewItems[0] as LocatorPatternViewModel).Pattern);

                    localPatterns.Insert(index, (e.NewItems[0] as LocatorPatternViewModel).Pattern);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    Locator.Patterns.Remove((e.OldItems[0] as LocatorPatternViewModel).Pattern);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // N/A
                    break;
                default:
                    throw new Exception("Unhandled accounts observablecollection action: " + e.Action);
            }
        }

        /// <summary>
        /// Hidden here; virtual so a derived locator view model can show the OCR action.
        /// </summary>
        public virtual Visibility PerformOcrVisibility => Visibility.Collapsed;

        #endregion

        #region --  properties  --

        public ProfileStringSelectViewModel RecognitionSettingsVm
        {
            get { return recognitionSettingsVm; }
            set
            {
                if (recognitionSettingsVm != value)
                {
                    recognitionSettingsVm = value;
                    OnPropertyChanged("RecognitionSettingsVm");
                }
            }
        }

        /// <summary>
        /// Built lazily from the locator's patterns on first read.
        /// </summary>
        public RadObservableCollection<LocatorPatternViewModel> Patterns
        {
            get
            {
                if (patterns == null)
                {
                    patterns = new RadObservableCollection<LocatorPatternViewModel>();
                    (Locator as BaseLocator).Patterns.ForEach(p => patterns.Add(new LocatorPatternViewModel(p )));

                    // Subscribing only after the initial fill keeps those adds from reaching
                    // patterns_CollectionChanged and being inserted into the locator again.
                    patterns.CollectionChanged += patterns_CollectionChanged;
                }

                return patterns;
            }
        }

        public LocatorPatternViewModel SelectedPattern
        {
            get { return selectedPattern; }
            set
            {
                if (selectedPattern != value)
                {
                    selectedPattern = value;
                    OnPropertyChanged("SelectedPattern");
                }
            }
        }

        /// <summary>
        /// Exposes the selected pattern's search text, or an empty string when nothing is selected.
        /// Setting it without a selection, or to the same text, does nothing.
        /// </summary>
        public string SelectedItemValue
        {
            get
            {
                if (selectedPattern != null)
                    return selectedPattern.SearchPattern;
                return "";
            }
            set
            {
                if (selectedPattern != null && !selectedPattern.SearchPattern.Equals(value))
                {
                    selectedPattern.SearchPattern = value;
                    OnPropertyChanged("SelectedItemValue");
                    OnPropertyChanged("SelectedPattern");
                }
            }
        }

        public LocatorExcludePatternsViewModel LocatorExcludePatternsVm { get; set; }

        public LocatorFilterViewModel LocatorFilterVm { get; set; }

        /// <summary>
        /// The getter adds a "Match result: " prefix, so "A1" reads back as "Match result: A1",
        /// while null or empty reads back as null.
        /// </summary>
        public string MatchValue
        {
            get { return string.IsNullOrEmpty(matchValue) ? null : "Match result: " + matchValue; }
            set
            {
                // While the stored value is null every assignment raises the change, even another
                // null.
                if (matchValue == null || !matchValue.Equals(value))
                {
                    matchValue = value;
                    OnPropertyChanged("MatchValue");
                }
            }
        }

        #endregion

        #region --  methods  --

        /// <summary>
        /// Links the selected pattern to a dictionary by id. If its text has no "§" and
        /// AddValueToField("§§") returns null, the whole search text becomes "§§".
        /// </summary>
        private void AddDictionary(Guid dictId)
        {
            SelectedPattern.Pattern.DictionaryId = dictId;

            // Add file field ID, as only one is required
            if (!SelectedPattern.SearchPattern.Contains("§") && AddValueToField("§§") == null)
                SelectedItemValue = "§§";

            // Raised again so bindings refresh even when SelectedItemValue was not reassigned
            // above.
            OnPropertyChanged("SelectedItemValue");
            OnPropertyChanged("SelectedPattern");
        }

        private void RemoveDictionary()
        {
            SelectedPattern.Pattern.Dictionary = null;
            // Strips every "§" marker, so "ab§§cd" becomes "abcd", and then revalidates the
            // pattern.
            SelectedItemValue = SelectedItemValue.Replace("§", "");
            SelectedPattern.ValidatePattern();

            OnPropertyChanged("SelectedItemValue");
            OnPropertyChanged("SelectedPattern");
        }

        private void AddPattern()
        {
            var p = new Pattern(true);
            // Adding to Patterns runs patterns_CollectionChanged, which appends the new pattern to
            // Locator.Patterns as well.
            Patterns.Add(new LocatorPatternViewModel(p));
            MessageHandler.SendMessage.Invoke("New pattern added");
        }

        private void CopyPattern()
        {
            if (SelectedPattern != null)
            {
                // The clone gets its own view model and is appended at the end, reaching the
                // locator through the collection handler.
                var p2 = ObjectCopier.Clone<Pattern>((SelectedPattern as LocatorPatternViewModel).Pattern);
                Patterns.Add(new LocatorPatternViewModel(p2));
                MessageHandler.SendMessage.Invoke("Pattern Copied");
            }
        }

        private void RemovePattern()
        {
            if (SelectedPattern != null)
            {
                // The Remove branch of the collection handler drops the pattern from
                // Locator.Patterns too.
                Patterns.Remove((SelectedPattern as LocatorPatternViewModel));
                MessageHandler.SendMessage.Invoke("Pattern Removed");
            }
        }

        /// <summary>
        /// Clears the summary, then runs each enabled pattern on its own against s. Patterns with
        /// results get a light green background and the others get none, while disabled patterns
        /// keep their previous background. With two enabled patterns where the first yields "12"
        /// and "34" and the second nothing, the summary is a newline followed by "12 -- 34". Any
        /// exception shows a pattern-matching error popup.
        /// </summary>
        protected internal void ShowMatchingPatterns(string s)
        {
            try
            {
                MatchValue = null;

                var matches = "";
                foreach (LocatorPatternViewModel item in Patterns.Where(p => p.Enabled))
                {
                    List<OcrLine> res = (new OcrReader()).ProcessRegex(new List<IExtractionPattern> { item.Pattern }, s, IgnoreEmptyAlternatives, null, null,false);
                    if (res != null && res.Any())
                    {
                        item.Background = new SolidColorBrush(System.Windows.Media.Colors.LightGreen);
                        matches += Environment.NewLine + string.Join(" -- ", res.Select(p=>p.Text));
                    }
                    else
                        item.Background = null;
                }

                // For blank input the summary stays null, which the MatchValue getter also
                // returns.
                if (!string.IsNullOrWhiteSpace(s))
                    MatchValue = matches;
            }
            catch(Exception)
            {
                MessageHandler.SendPopupError.Invoke(SolveRia.Properties.Resources.Message_PatternMatching_Title, SolveRia.Properties.Resources.Message_Error_PatternMatching);
            }
        }
        #endregion

        #region --  overrides  --

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The base is disposed before the recognition settings selector, and only when
                // disposing is true.
                base.Dispose(true);
                if (RecognitionSettingsVm != null)
                    RecognitionSettingsVm.Dispose();
            }
        }

        public override void ComposeContextMenu()
        {
            // Rebuilt on each call, so enabled states follow the current selection. Copy and
            // Remove are enabled only when a pattern is selected.
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("ADD", SolveRia.Properties.Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("COPY", SolveRia.Properties.Resources.ContextMenu_Copy, RunContextCommand, SelectedPattern != null, "/SolveRia;component/Images/a.copy.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", SolveRia.Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedPattern != null, "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            // With a selected pattern that has no dictionary, a submenu lists each dictionary
            // keyed by its Id string, and it is enabled only if at least one exists. Otherwise,
            // including when nothing is selected, a Remove Dictionary entry is shown, enabled only
            // with a selection.
            if (SelectedPattern != null && SelectedPattern.Pattern.Dictionary == null)
            {
                var add = new ContextMenuItem("ADDDICTIONARY", SolveRia.Properties.Resources.ContextMenu_AddDictionary, RunContextCommand, (SelectedPattern != null && DatabasesCollection.Dictionaries.Count > 0), "/SolveRia;component/Images/a.dictionary.png");
                foreach (var dict in DatabasesCollection.Dictionaries)
                    add.SubItems.Add(new ContextMenuItem(dict.Id.ToString(), dict.Name, RunContextCommand, true));
                ContextMenuItems.Add(add);
            }
            else
                ContextMenuItems.Add(new ContextMenuItem("REMOVEDICTIONARY", SolveRia.Properties.Resources.ContextMenu_RemoveDictionary, RunContextCommand, SelectedPattern != null, "/SolveRia;component/Images/a.dictionary.png"));

        }

        /// <summary>
        /// Keys are compared in upper case. Any other key is parsed as a Guid, which is how the
        /// dictionary sub-items, keyed by Id, reach AddDictionary.
        /// </summary>
        protected override void RunContext(string param)
        {
            switch (param.ToUpper())
            {
                case "ADD":
                    AddPattern();
                    break;
                case "COPY":
                    CopyPattern();
                    break;
                case "REMOVE":
                    RemovePattern();
                    break;
                case "REMOVEDICTIONARY":
                    RemoveDictionary();
                    break;
                default:
                    AddDictionary(new Guid(param));
                    break;
            }
        }

        protected override void ProcessResultsFile()
        {
            try
            {
                int ok = 0;
                int nok = 0;
                int invalid = 0;

                string[] allLines = System.IO.File.ReadAllLines(ResultsFileName);

                // Snapshot taken first, so the collection can be cleared and refilled afterwards.
                var orig_alternatives = Alternatives.ToList();
                for (int i = 1; i < allLines.Count(); i++)
                {
                    var data = allLines[i].Split(';');
                    var alt = orig_alternatives.FirstOrDefault(p => p.Alternative.FileName.Equals(data[0], StringComparison.InvariantCultureIgnoreCase));
                    if (alt != null)
                    {
                        // A line counts as a match when both values are blank, or when they are
                        // equal ignoring case after the file value is trimmed. A stored "AB12"
                        // matches "ab12 ", which sets the alternative to 1, and any other value
                        // sets it to -1.
                        if ((string.IsNullOrWhiteSpace(alt.Alternative.Value) && string.IsNullOrWhiteSpace(data[1]))
                            || (alt.Alternative.Value?.Equals(data[1].Trim(),StringComparison.InvariantCultureIgnoreCase) ?? false))
                        {
                            ok++;
                            alt.IsResultValid = 1;
                        }
                        else
                        {
                            nok++;
                            alt.IsResultValid = -1;
                        }
                    }
                    else
                        invalid++;
                }
                // Refills the collection with the same snapshot, so items whose IsResultValid
                // changed are added again.
                Alternatives.Clear();
                Alternatives.AddRange(orig_alternatives);
            }
            catch (Exception ex)
            {
                // Any failure while reading or parsing the file, such as a missing file, is shown
                // as a popup with the exception message.
                MessageHandler.SendPopupError.Invoke("Error checking results file", ex.Message);
            }

        }

        #endregion
    }
}
