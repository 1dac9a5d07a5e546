/*
 * Wraps one ClassificationPattern as a node of a tree view and keeps the pattern's own Patterns
 * list in step with the node's Children. Adds and removes on Children are mirrored into
 * Pattern.Patterns, while LoadChildren rebuilds Children from that list with notifications
 * suspended. Name and Icon are computed on each read from the pattern's MatchLogic and
 * ClassificationTypeObject, and RefreshPatternType builds the matching editor view model into
 * PatternTypeVm. Changing MatchLogic or PatternType writes to the pattern first, then raises
 * change notices and rebuilds the editor. A context menu dispatches ADD, REMOVE, COPY and PASTE,
 * with copy and paste going through the clipboard under a format key built from the type name and
 * the executing assembly's version.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEActClassification.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.Specialized;
using System.Reflection;

namespace SolveRia
{
    public class ClassificationPatternTreeViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// Backing field of PatternTypeVm; it stays null when the pattern's type object has no
        /// editor, as for ClassificationTypeAll.
        /// </summary>
        TreeViewItemViewModel patternTypeVm;

        /// <summary>
        /// An empty name goes to the base because Name is computed from the pattern, and the editor
        /// is built at once so a new node shows its settings straight away.
        /// </summary>
        public ClassificationPatternTreeViewModel(TreeViewItemViewModel parent, ClassificationPattern pattern)
            : base(parent, false, "")
        {
            Pattern = pattern;
            IsExpanded = true;
            RefreshPatternType();

            // From here on, each add or remove on Children is written back into Pattern.Patterns.
            Children.CollectionChanged += Children_CollectionChanged;
        }

        #region Collections

        /// <summary>
        /// Mirrors changes of Children into Pattern.Patterns, reading only the first entry of
        /// NewItems or OldItems, so a change carrying several items passes on just the first.
        /// </summary>
        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // The new node's position in Children decides where its pattern goes in the
                    // model list; -1 means append.
                    index = Children.IndexOf((TreeViewItemViewModel)e.NewItems[0]);

                    // Removing first stops the same pattern instance from being listed twice and
                    // lets the insert put it at the node's position. Example: Patterns [A, B] and
                    // the node for A added at index 1 gives [B] after the remove, then [B, A]
                    // after the insert.
                    Pattern.Patterns.Remove(((ClassificationPatternTreeViewModel)e.NewItems[0]).Pattern);

                    if (index < 0)
                        Pattern.Patterns.Add(((ClassificationPatternTreeViewModel)e.NewItems[0]).Pattern);
                    else
                        Pattern.Patterns.Insert(index, ((ClassificationPatternTreeViewModel)e.NewItems[0]).Pattern);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Removal is by reference, so the node's own Pattern instance must be the one
                    // held in the list.
                    Pattern.Patterns.Remove((e.OldItems[0] as ClassificationPatternTreeViewModel).Pattern);
                    break;

                // Reset leaves the model list untouched; LoadChildren clears Children while
                // rebuilding it from that very list.
                case NotifyCollectionChangedAction.Reset:
                    break;

                // Move and Replace land here and throw, so reordering Children has to be done as a
                // remove followed by an add.
                default:
                    throw new Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
            }
        }

        #endregion Collections

        #region Properties

        /// <summary>
        /// Set once in the constructor; every other member reads and writes through this instance.
        /// </summary>
        public ClassificationPattern Pattern
        {
            get;
            private set;
        }

        /// <summary>
        /// Editor view model for the pattern's type object, replaced by RefreshPatternType whenever
        /// the type or match logic changes.
        /// </summary>
        public TreeViewItemViewModel PatternTypeVm
        {
            get => patternTypeVm;
            set
            {
                if (patternTypeVm != value)
                {
                    patternTypeVm = value;
                    OnPropertyChanged(nameof(PatternTypeVm));
                }
            }
        }

        /// <summary>
        /// The label is rebuilt from the pattern on every read; the setter only forwards to the
        /// base, so a value set there is never read back here.
        /// </summary>
        public override string Name
        {
            get
            {
                switch (Pattern.MatchLogic)
                {
                    case MatchLogic.Match:

                        switch (Pattern.ClassificationTypeObject)
                        {
                            case ClassificationTypeAll all:
                                return "All";

                            case ClassificationTypeClassifier classifier:
                                // Example: locator named L1, MinConfidence 80, no formatter and no
                                // validation rule gives "Classifier: L1 (80)  - Val: Undefined",
                                // with two spaces because the empty formatter part sits between
                                // two spaces.
                                return $"Classifier: {(classifier.Locator != null ? classifier.Locator.Name : "Undefined")} ({classifier.MinConfidence}) "
                                    + $"{(classifier.Formatter != null ? " - Fmt: " + classifier.Formatter.Name : "")}"
                                    + $" - Val: {classifier.ValidationRule?.Name ?? "Undefined"}";

                            case ClassificationTypeField @field:
                                return $"Field: {@field.ExtractionFieldName} {(@field.Formatter != null ? " - Fmt: " + @field.Formatter.Name : "")}"
                                    + $" - Val: {@field.ValidationRule?.Name ?? "Undefined"}";

                            case ClassificationTypeLocator locator:

                                var loc = locator.Locator;

                                // A missing locator falls back to the pattern's type string
                                // followed by ": Undefined".
                                if (loc != null)
                                {
                                    // Any LocatorTypes value beyond the five listed throws
                                    // NotImplementedException.
                                    return loc.LocatorType switch
                                    {
                                        LocatorTypes.Barcode => "BarcodeLocator: " + loc.Name,
                                        LocatorTypes.Format => "FormatLocator: " + loc.Name,
                                        LocatorTypes.Zone => "ZoneLocator: " + loc.Name,
                                        LocatorTypes.Combo => "ComboLocator: " + loc.Name,
                                        LocatorTypes.Script => "ScriptLocator: " + loc.Name,
                                        _ => throw new NotImplementedException("Unknown locatortype: " + loc.LocatorType.ToString()),
                                    };
                                }
                                else
                                    return Pattern.PatternTypeString + ": Undefined";

                            case ClassificationTypeFileName filename:
                                return "FileName: " + filename.Pattern;

                            case ClassificationTypeIndex index:
                                return $"Index: {index.IndexInParent} - Step: {index.Step}";

                            case ClassificationTypeOrigin origin:
                                return "Origin: " + origin.OriginType.ToString();

                            case ClassificationTypeScript script:
                                return "Script: " + script.ScriptClass;

                            // A type object matching none of the cases above throws under Match
                            // logic.
                            default:
                                throw new Exception("Unhandled classificationtype: " + Pattern.ClassificationType.ToString());
                        }

                    case MatchLogic.Result:

                        // Result logic expects a ClassificationTypeResult type object; an empty
                        // DocumentTypeId shows a placeholder instead of a document type name.
                        if ((Pattern.ClassificationTypeObject as ClassificationTypeResult).DocumentTypeId == Guid.Empty)
                            return "Result: <Match condition value>";

                        // Walks up the parents to the nearest ClassificationViewModel, whose
                        // DocumentTypesStringList maps document type ids to display names.
                        var parent = (TreeViewItemViewModel)this;
                        while (parent != null && !(parent is ClassificationViewModel))
                            parent = parent.Parent;

                        // When no id matches, FirstOrDefault yields a default entry whose Key is
                        // Guid.Empty, which the next check reports as an invalid document type.
                        var docType = (parent as ClassificationViewModel).DocumentTypesStringList.FirstOrDefault(f => f.Key == (Pattern.ClassificationTypeObject as ClassificationTypeResult).DocumentTypeId);

                        if (docType.Key == Guid.Empty)
                            return "Result: <INVALID DOCUMENTTYPE>";
                        else
                            return "Result: " + docType.Value;

                    default:
                        return "";
                }
            }

            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Only the first validation error's text is shown; with no errors the result is an empty
        /// string.
        /// </summary>
        public string ErrDesc => Pattern.Validate().FirstOrDefault()?.ErrString ?? "";

        /// <summary>
        /// Chosen from MatchLogic just as Name is; a MatchLogic with no case here throws, and the
        /// setter only forwards to the base.
        /// </summary>
        public override string Icon
        {
            get
            {
                switch (Pattern.MatchLogic)
                {
                    case MatchLogic.Match:
                        return "/SolveRia;component/Images/a.patternmatch.png";
                    case MatchLogic.Result:
                        return "/SolveRia;component/Images/a.arrowright.png";
                    default:
                        throw new Exception("Unhandled matchlogic type: " + Pattern.MatchLogic.ToString());
                }
            }

            set
            {
                base.Icon = value;
            }
        }


        /// <summary>
        /// Replaces the editor with one matching the pattern's current type object; each editor
        /// gets this node as parent so its own edits can raise Name and ErrDesc here.
        /// </summary>
        public void RefreshPatternType()
        {
            // Clearing first drops the old editor from bound views before a new one is made.
            PatternTypeVm = null;

            switch (Pattern.ClassificationTypeObject)
            {
                // ClassificationTypeAll has no settings to edit, so no editor is created.
                case ClassificationTypeAll all:
                    PatternTypeVm = null;
                    break;

                case ClassificationTypeClassifier classifier:
                    PatternTypeVm = new ClassificationTypeClassifierViewModel(this, classifier);
                    break;

                case ClassificationTypeField field:
                    PatternTypeVm = new ClassificationTypeFieldViewModel(this, field);
                    break;

                case ClassificationTypeLocator locator:

                    PatternTypeVm = new ClassificationTypeLocatorViewModel(this, locator);
                    break;

                case ClassificationTypeFileName filename:
                    PatternTypeVm = new ClassificationTypeFileNameViewModel(this, filename);
                    break;

                case ClassificationTypeIndex index:
                    PatternTypeVm = new ClassificationTypeIndexViewModel(this, index);
                    break;

                case ClassificationTypeOrigin origin:
                    PatternTypeVm = new ClassificationTypeOriginViewModel(this, origin);
                    break;

                case ClassificationTypeScript script:
                    PatternTypeVm = new ClassificationTypeScriptViewModel(this, script);
                    break;

                case ClassificationTypeResult result:
                    PatternTypeVm = new ClassificationTypeResultViewModel(this, result);
                    break;

                default:
                    throw new Exception("Unhandled classificationtype: " + Pattern.ClassificationType.ToString());
            }

            // Raised last because a new type object may validate differently.
            OnPropertyChanged(nameof(ErrDesc));
        }

        /// <summary>
        /// Writes straight into the pattern, then raises every property derived from MatchLogic and
        /// rebuilds the editor from whatever type object the pattern then holds.
        /// </summary>
        public MatchLogic MatchLogic
        {
            get => Pattern.MatchLogic;
            set
            {
                if (Pattern.MatchLogic != value)
                {
                    Pattern.MatchLogic = value;
                    OnPropertyChanged(nameof(MatchLogic));
                    OnPropertyChanged(nameof(ConditionVisibility));
                    OnPropertyChanged(nameof(ResultVisibility));
                    OnPropertyChanged(nameof(Icon));

                    OnPropertyChanged(nameof(Name));
                    RefreshPatternType();
                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Condition editors show only for Match patterns and the result editor only for Result
        /// patterns.
        /// </summary>
        public Visibility ConditionVisibility => MatchLogic == MatchLogic.Match ? Visibility.Visible : Visibility.Collapsed;

        public Visibility ResultVisibility => MatchLogic == MatchLogic.Result ? Visibility.Visible : Visibility.Collapsed;

        public bool EnableMatchFields => Pattern.MatchLogic == MatchLogic.Match;

        /// <summary>
        /// Parses the pattern's type string by enum member name, so a string naming no
        /// ClassificationTypes member makes Enum.Parse throw ArgumentException.
        /// </summary>
        public ClassificationTypes PatternType
        {
            get
            {
                return (ClassificationTypes)Enum.Parse(typeof(ClassificationTypes), Pattern.PatternTypeString);
            }

            set
            {
                // Compares by enum name; only a real change writes the new name, refreshes the
                // label and rebuilds the editor.
                if (!Pattern.PatternTypeString.Equals(value.ToString()))
                {
                    Pattern.PatternTypeString = value.ToString();

                    OnPropertyChanged(nameof(PatternType));
                    RefreshView();
                    RefreshPatternType();
                }
            }
        }

        /// <summary>
        /// Value and description pairs for the type picker; static because they do not depend on
        /// any pattern.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> PatternTypesList => EnumHelper.GetAllValuesAndDescriptions<ClassificationTypes>();

        public IEnumerable<KeyValuePair<string, string>> MatchLogicList => EnumHelper.GetAllValuesAndDescriptions<MatchLogic>();

        /// <summary>
        /// Result patterns are leaves: the message is non-empty for them, which makes CanAddPattern
        /// false and disables ADD.
        /// </summary>
        public string CanAddPatternMessage => (Pattern.MatchLogic == MatchLogic.Result) ? "RESULT patterns cannot contain children" : "";

        public bool CanAddPattern => string.IsNullOrEmpty(CanAddPatternMessage);

        /// <summary>
        /// Copying is never refused, since the message is always empty.
        /// </summary>
        public string CanCopyPatternMessage => "";

        public bool CanCopyPattern => string.IsNullOrEmpty(CanCopyPatternMessage);

        public bool CanPastePattern
        {
            get
            {
                // The clipboard format key joins the ClassificationPattern type name with the
                // executing assembly's version, so data placed there by an assembly of another
                // version is not offered for paste.
                if (Clipboard.ContainsData(typeof(ClassificationPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()))
                {
                    // The drop check runs on a clone of the clipboard pattern, so the check cannot
                    // change the clipboard data.
                    var cp = CECommon.ObjectCopier.Clone(Clipboard.GetData(typeof(ClassificationPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ClassificationPattern);

                    // Paste is allowed only when CanDropPattern returns null, meaning it found no
                    // reason to refuse.
                    return (CanDropPattern(cp) == null);
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns a refusal message, or null when a pattern may be placed under this node; only
        /// this node's MatchLogic is checked, so mergePattern does not affect the answer.
        /// </summary>
        public string CanDropPattern(ClassificationPattern mergePattern)
        {
            if (Pattern.MatchLogic == MatchLogic.Result)
                return "MATCH cannot contain any patterns";

            return null;
        }
        #endregion Properties

        #region Operations

        /// <summary>
        /// New children always start as Result patterns with a fresh ClassificationTypeResult; the
        /// add also writes the pattern into Pattern.Patterns through Children_CollectionChanged.
        /// </summary>
        public void AddPattern()
        {
            if (CanAddPattern)
                Children.Add(new ClassificationPatternTreeViewModel(this, new ClassificationPattern { MatchLogic = MatchLogic.Result, ClassificationTypeObject = new ClassificationTypeResult() }));
        }

        public void CopyPattern()
        {
            // StoreItems is called before the pattern goes on the clipboard and UnStoreItems right
            // after, so the pattern is in stored form only while being placed there.
            Pattern.StoreItems();
            Clipboard.SetData(typeof(ClassificationPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString(), Pattern);
            Pattern.UnStoreItems();
        }

        public void PastePattern()
        {
            if (CanPastePattern)
            {
                // Cloning gives each paste its own instance, so the pasted node shares nothing
                // with the clipboard data or with earlier pastes.
                var pattern = CECommon.ObjectCopier.Clone(Clipboard.GetData(typeof(ClassificationPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version?.ToString()) as ClassificationPattern);

                var newItem = new ClassificationPatternTreeViewModel(Parent, pattern);
                // Replaces the parent passed to the constructor, so the pasted node hangs under
                // this node, and the add below mirrors the clone into Pattern.Patterns.
                newItem.Parent = this;

                Children.Add(newItem);

                MessageHandler.SendMessage.Invoke("Pattern pasted from clipboard");
            }
        }

        /// <summary>
        /// Top-level nodes sit in ClassificationPatternsViewModel.PatternTreeViewItems rather than
        /// in a parent's Children, so removal goes to whichever collection holds this node.
        /// </summary>
        public void RemovePattern()
        {
            if (Parent is ClassificationPatternsViewModel ptvm)
                ptvm.PatternTreeViewItems.Remove(this);
            else
                Parent.Children.Remove(this);
        }

        /// <summary>
        /// Raises the properties derived from MatchLogic and the type object so bound views redraw
        /// the node.
        /// </summary>
        protected internal void RefreshView()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(Icon));
            OnPropertyChanged(nameof(EnableMatchFields));
        }

        /// <summary>
        /// Rebuilds Children from Pattern.Patterns in order; if each Add reached
        /// Children_CollectionChanged, it would remove and reinsert patterns in the very list being
        /// enumerated, so notifications are suspended while filling.
        /// </summary>
        public override void LoadChildren()
        {
            MessageHandler.Log.Invoke(GetType().Name + " - LoadChildren - Begin", 1);

            Children.SuspendNotifications();

            Children.Clear();

            foreach (var pattern in Pattern.Patterns)
            {
                Children.Add(new ClassificationPatternTreeViewModel(this, pattern));
            }

            Children.ResumeNotifications();

            MessageHandler.Log.Invoke(GetType().Name + " - LoadChildren - End", -1);
        }

        #endregion Operations

        #region Context Menu
        /// <summary>
        /// Rebuilt on each call so the enabled state of ADD and PASTE matches the current
        /// MatchLogic and clipboard.
        /// </summary>
        public override void ComposeContextMenuTree()
        {
            ContextMenuItems.Clear();

            // ADD and PASTE take their enabled state from CanAddPattern and CanPastePattern when
            // the menu is built; REMOVE and COPY are always enabled.
            ContextMenuItems.Add(new ContextMenuItem("ADD", SolveRia.Properties.Resources.Message_Add, RunContextCommand, CanAddPattern, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", SolveRia.Properties.Resources.Message_Remove, RunContextCommand, true, "/SolveRia;component/Images/a.cancel.png"));

            ContextMenuItems.Add(new ContextMenuItem(true));

            ContextMenuItems.Add(new ContextMenuItem("COPY", SolveRia.Properties.Resources.Message_Copy, RunContextCommand, true, "/SolveRia;component/Images/a.copy.png"));
            ContextMenuItems.Add(new ContextMenuItem("PASTE", SolveRia.Properties.Resources.ContextMenu_Paste, RunContextCommand, CanPastePattern, "/SolveRia;component/Images/a.paste.png"));
        }

        /// <summary>
        /// Matches commands case-insensitively by upper-casing the parameter; an unknown command
        /// does nothing.
        /// </summary>
        protected override void RunContext(string param)
        {
            switch (param.ToUpper())
            {
                case "ADD":
                    AddPattern();
                    break;

                case "REMOVE":
                    RemovePattern();
                    break;

                case "COPY":
                    CopyPattern();
                    break;

                case "PASTE":
                    PastePattern();
                    break;
            }
        }
        #endregion Context Menu
    }
}
