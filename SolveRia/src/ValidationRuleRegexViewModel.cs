using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEActValidation.Settings.ValidationRules;
using VeltaRio;
using VeltaRio.Settings;
using SolveRia.Properties;
using Telerik.Windows;
using Telerik.Windows.Data;
using System;
using System.Collections.Specialized;

namespace SolveRia
{
    /// <summary>
    /// ViewModel for Validation Rule of Regex type.
    /// This class is used to show Regex Validation Rule's properties in ValidationRuleRegexUserControl.xaml Property form.
    /// </summary>
    public class ValidationRuleRegexViewModel : ValidationRuleBaseViewModel
    {
        /// <summary>
        /// Built lazily from Settings.Patterns; after that, changes flow from this collection into
        /// Settings through patterns_CollectionChanged.
        /// </summary>
        private RadObservableCollection<ValidationRulePatternViewModel> patterns;
        private ValidationRulePatternViewModel selectedPattern;

        /// <summary>
        /// Constructor of ValidationRuleRegexViewModel.
        /// </summary>
        /// <param name="valRule">Target Regex Validation Rule class for Regex Type Form</param>
        public ValidationRuleRegexViewModel(ValidationRuleBase valRule) : base(valRule) { }

        /// <summary>
        /// Nested target (conversion) Settings for this ViewModel
        /// (This is a nested object in ViewModel, where ViewModel acts only as a wrapper class for UI to communicate)
        /// </summary>
        public ValidationRuleRegex Settings => Item as ValidationRuleRegex;

        /// <summary>
        /// Process to keep the patterns between Settings and UI (patterns) synchronized.
        /// </summary>
        /// <param name="sender">patterns of observable collection to be synchronized.</param>
        /// <param name="e">Change in patterns of observable collection to be synchronized. (add/remove/reset/move)</param>
        /// <exception cref="System.Exception">This process is prepared for add / remove / reset, and an exception is thrown for other actions.</exception>
        private void patterns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the first item of each change is handled, so a bulk add or remove of several
            // items would sync just one of them.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The pattern is removed before it is inserted so it never appears twice in
                    // Settings. The insert index is taken from the UI collection so both lists
                    // keep the same order.
                    this.Settings.Patterns.Remove((e.NewItems[0] as ValidationRulePatternViewModel).Pattern);
                    this.Settings.Patterns.Insert(this.Patterns.IndexOf(e.NewItems[0] as ValidationRulePatternViewModel), (e.NewItems[0] as ValidationRulePatternViewModel).Pattern);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.Settings.Patterns.Remove((e.OldItems[0] as ValidationRulePatternViewModel).Pattern);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset is ignored, so clearing Patterns does not clear Settings.Patterns.
                    break;
                default:
                    // Move and Replace are not mirrored, so they throw rather than let the two
                    // lists drift apart silently.
                    throw new System.Exception("Unhandled validation rule patterns observablecollection action: " + e.Action.ToString());
            }
        }

        /// <summary>
        /// Property of Patterns used in UI.
        /// It functions as an adapter for Settings.Patterns.
        /// </summary>
        public RadObservableCollection<ValidationRulePatternViewModel> Patterns
        {
            get
            {
                if (this.patterns == null)
                {
                    this.patterns = new RadObservableCollection<ValidationRulePatternViewModel>();
                    // The initial fill happens before the handler is attached, so loading does not
                    // feed the patterns back into Settings.
                    this.Settings.Patterns.ForEach(p => this.patterns.Add(new ValidationRulePatternViewModel(p)));
                    this.patterns.CollectionChanged += this.patterns_CollectionChanged;
                }

                return this.patterns;
            }
        }
        /// <summary>
        /// Property of SelectedPattern used in UI.
        /// Functions as a selector for Patterns (target of copy / remove / add dictionary).
        /// </summary>
        public ValidationRulePatternViewModel SelectedPattern
        {
            get
            {
                return this.selectedPattern;
            }
            set
            {
                if (this.selectedPattern != value)
                {
                    this.selectedPattern = value;
                    this.OnPropertyChanged(nameof(this.SelectedPattern));
                }
            }
        }

        /// <summary>
        /// Process to add keyword tag to the selected pattern (SelectedPattern).
        /// </summary>
        /// <param name="dictId">Guid of the dictionary to be added</param>
        private void AddDictionary(Guid dictId)
        {
            // Only one dictionary Id is stored per pattern, so adding a second tag points every
            // "§§" at the newest dictionary.
            this.SelectedPattern.Pattern.DictionaryId = dictId;
            // Appending through the view model property runs the setter, which stores the pattern
            // and validates it again; SelectedPattern must not be null here.
            this.SelectedPattern.SearchPattern += "§§";
        }
        /// <summary>
        /// Process to add new Pattern object to UI's Patterns.
        /// </summary>
        private void AddPattern()
        {
            Pattern newPattern = new Pattern(true);
            this.Patterns.Add(new ValidationRulePatternViewModel(newPattern));
            MessageHandler.SendMessage("New pattern added");
        }
        /// <summary>
        /// Copy the selected pattern (SelectedPattern) to UI's Patterns.
        /// </summary>
        private void CopyPattern()
        {
            if (this.SelectedPattern != null)
            {
                // The pattern is cloned so that editing the copy does not change the original; the
                // Add then syncs the clone into Settings.
                Pattern newPattern = ObjectCopier.Clone(this.SelectedPattern.Pattern);
                this.Patterns.Add(new ValidationRulePatternViewModel(newPattern));
                MessageHandler.SendMessage("Pattern Copied");
            }
        }
        /// <summary>
        /// Remove the selected pattern (SelectedPattern) from UI's Patterns.
        /// </summary>
        private void RemovePattern()
        {
            if (this.SelectedPattern != null)
            {
                this.Patterns.Remove(this.SelectedPattern);
                MessageHandler.SendMessage("Pattern Removed");
            }
        }

        /// <summary>
        /// Releases the resources of this view model.
        /// </summary>
        /// <param name="disposing">True when called from Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
        }

        /// <summary>
        /// Set the right-click menu contents for the patterns (add / copy / remove / add dictionary).
        /// </summary>
        public override void ComposeContextMenu()
        {
            // The menu is rebuilt on every call because the enabled states depend on the current
            // selection and on the dictionary count.
            this.ContextMenuItems.Clear();

            ContextMenuItem modelAdd = new ContextMenuItem(
                        "ADD",
                        Resources.ContextMenu_Add,
                        this.RunContextCommand,
                        true,
                        "/SolveRia;component/Images/a.plus.png");

            ContextMenuItem modelCopy = new ContextMenuItem(
                        "COPY",
                        Resources.ContextMenu_Copy,
                        this.RunContextCommand,
                        this.SelectedPattern != null,
                        "/SolveRia;component/Images/a.copy.png");

            ContextMenuItem modelRemove = new ContextMenuItem(
                        "REMOVE",
                        Resources.ContextMenu_Remove,
                        this.RunContextCommand,
                        this.SelectedPattern != null,
                        "/SolveRia;component/Images/a.cancel.png");

            this.ContextMenuItems.Add(modelAdd);
            this.ContextMenuItems.Add(modelCopy);
            this.ContextMenuItems.Add(modelRemove);
            // This adds a separator between the pattern commands and the dictionary submenu.
            this.ContextMenuItems.Add(new ContextMenuItem(true));

            ContextMenuItem modelAddDictionary = new ContextMenuItem(
                        "ADDDICTIONARY",
                        Resources.ContextMenu_AddDictionary,
                        this.RunContextCommand,
                        this.SelectedPattern != null && DatabasesCollection.Dictionaries.Count > 0,
                        "/SolveRia;component/Images/a.dictionary.png");

            foreach (var dictionary in DatabasesCollection.Dictionaries)
            {
                // Each submenu item's click parameter is the dictionary Id as text, and RunContext
                // parses it back into a Guid.
                modelAddDictionary.SubItems.Add(new ContextMenuItem(dictionary.Id.ToString(), dictionary.Name, this.RunContextCommand, true));
            };

            this.ContextMenuItems.Add(modelAddDictionary);
        }
        /// <summary>
        /// Set the right-click menu processing for the patterns.
        /// </summary>
        /// <param name="param">ContextMenuItems.ClickParam ("ADD / COPY / REMOVE" or a dictionary Id)</param>
        protected override void RunContext(string param)
        {
            // Any parameter other than ADD, COPY or REMOVE is treated as a dictionary Id; a
            // non-Guid string makes the Guid constructor throw.
            switch (param.ToUpper())
            {
                case "ADD":
                    this.AddPattern();
                    break;
                case "COPY":
                    this.CopyPattern();
                    break;
                case "REMOVE":
                    this.RemovePattern();
                    break;
                default:
                    this.AddDictionary(new Guid(param));
                    break;
            }
        }
    }
}
