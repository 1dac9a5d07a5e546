/*
 * Presents a tree of nested patterns for editing: each node wraps one BasePattern, and its
 * Children mirror that pattern's Patterns list. Every change made through Children (add, paste,
 * load from file, remove) reaches the model through Children_CollectionChanged, which copies the
 * insertion or removal into Pattern.Patterns, so code should edit Children rather than the list
 * itself. Copy and paste go through the system clipboard under a key made from the pattern type
 * name and the running assembly version. ComposeContextMenuTree builds command strings that
 * RunContext later parses back into actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using VeltaRio.Settings;
using CECommon;
using CECommon.Interfaces;
using System.Reflection;
using System.Windows;
using CECommonUI;
using CEImport.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;
using System.ComponentModel;

namespace SolveRia
{
    /// <summary>
    /// TEnum is the enum whose member names are stored in PatternTypeString; TPattern is the
    /// concrete pattern created by add, paste and load, and needs a parameterless constructor for
    /// that.
    /// </summary>
    public class PatternTreeViewModel<TEnum, TPattern> : BasePatternTreeViewModel
        where TEnum : struct, IConvertible, IComparable, IFormattable
        where TPattern : BasePattern, new()
    {
        public PatternTreeViewModel(TreeViewItemViewModel parent, BasePattern pattern, bool allowAllPatternTypes)
            : base(parent, pattern, allowAllPatternTypes)
        {
            // This subscription is what keeps Pattern.Patterns in step with later changes to
            // Children.
            this.Children.CollectionChanged += Children_CollectionChanged;
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The child's position in Children decides where its pattern goes in
                    // Pattern.Patterns. Removing before inserting keeps a pattern from being
                    // listed twice: with three children and one appended, index is 3, Remove finds
                    // nothing and Insert puts it last; if the pattern was already present, its old
                    // entry is dropped and it lands at the child's index. Only the first item of a
                    // change is handled.
                    int index = this.Children.IndexOf((TreeViewItemViewModel)e.NewItems[0]);
                    Pattern.Patterns.Remove(((PatternTreeViewModel<TEnum, TPattern>)e.NewItems[0]).Pattern);
                    Pattern.Patterns.Insert(index, ((PatternTreeViewModel<TEnum, TPattern>)e.NewItems[0]).Pattern);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Only the first removed item is taken out, and the cast expects a node of the
                    // same generic type.
                    Pattern.Patterns.Remove((e.OldItems[0] as PatternTreeViewModel<TEnum, TPattern>).Pattern);
                    break;
                // Reset leaves Pattern.Patterns untouched, so clearing Children, as LoadChildren
                // does, does not empty the model.
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Any other action, such as Move or Replace, ends in an exception, so those
                    // must not be used on Children.
                    throw new Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
            }
        }

        #region Properties
        public TEnum PatternType
        {
            // Parsing is by member name and case-sensitive, so PatternTypeString must hold an
            // exact TEnum name; renaming a member stops stored values from parsing.
            get { return (TEnum)Enum.Parse(typeof(TEnum), Pattern.PatternTypeString); }
            set
            {
                // The name, not the number, is stored; the view and the pattern-type editor are
                // refreshed after the change notice.
                Pattern.PatternTypeString = value.ToString();
                this.OnPropertyChanged("PatternType");
                this.RefreshView();
                this.RefreshPatternType();
            }
        }

        public override bool CanPastePattern
        {
            get
            {
                // Because the format key includes the TPattern type name and the assembly version,
                // data copied for another pattern type or by another build is not pastable here.
                if (Clipboard.ContainsData(typeof(TPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version.ToString()))
                {
                    BasePattern clipboardPattern = Clipboard.GetData(typeof(TPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version.ToString()) as BasePattern;
                    // The drop check runs on a clone of the clipboard pattern, so the check cannot
                    // change the clipboard data.
                    BasePattern pattern = ObjectCopier.Clone<BasePattern>(clipboardPattern);

                    // A null result from CanDropPattern means the pattern may go here; any other
                    // result blocks paste.
                    if(this.CanDropPattern(pattern) == null)
                        return true;
                }
                return false;
            }
        }

        public IEnumerable<KeyValuePair<String, String>> PatternTypesList
        {
            get
            {
                // Rule patterns choose the file or the mail type list by their PatternApplication
                // instead of listing TEnum.
                if (typeof(TEnum) == typeof(RulePatternTypes))
                {
                    if ((Pattern as RulePattern).PatternApplication == Applications.File)
                        return EnumHelper.GetAllValuesAndDescriptions<FilePatternTypes>();
                    else
                        return EnumHelper.GetAllValuesAndDescriptions<MailPatternTypes>();
                }
                // When AllowAllPatternTypes is false, only the first two entries EnumHelper
                // returns are offered.
                if (AllowAllPatternTypes)
                    return EnumHelper.GetAllValuesAndDescriptions<TEnum>();
                else
                    return EnumHelper.GetAllValuesAndDescriptions<TEnum>().Take(2);
            }
        }
        #endregion

        #region Methods
        public override void AddPattern()
        {
            if (CanAddPattern)
            {
                // A new child starts with MatchLogic.All and, for rule patterns, takes this node's
                // PatternApplication; adding it to Children is what puts it into Pattern.Patterns.
                TPattern newPattern = new TPattern();
                if(newPattern is RulePattern)
                    (newPattern as RulePattern).PatternApplication = this.PatternApplication;
                newPattern.SetMatchLogic(MatchLogic.All);
                Children.Add(new PatternTreeViewModel<TEnum, TPattern>(this, newPattern, AllowAllPatternTypes));
            }
        }

        public override void CopyPattern()
        {
            // StoreItems and UnStoreItems bracket the clipboard write, and PastePattern calls
            // UnStoreItems again on the pasted clone, so these calls must stay paired around
            // SetData.
            Pattern.StoreItems();
            Clipboard.SetData(typeof(TPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version.ToString(), Pattern);
            Pattern.UnStoreItems();
        }

        /// <summary>
        /// Adds a copy of the pattern on the clipboard as a child, its items found again by id.
        /// </summary>
        public override void PastePattern()
        {
            if (CanPastePattern)
            {
                // Cloning lets the same clipboard data be pasted again and again as independent
                // patterns.
                TPattern pattern = ObjectCopier.Clone(Clipboard.GetData(typeof(TPattern).ToString() + Assembly.GetExecutingAssembly().GetName().Version.ToString()) as TPattern);
                pattern.UnStoreItems();
                Children.Add(new PatternTreeViewModel<TEnum, TPattern>(this, pattern, AllowAllPatternTypes));
            }
        }

        /// <summary>
        /// Going through the parent's Children lets the parent's handler drop this pattern from its
        /// Patterns; the REMOVE entry is only enabled when the parent is a node of the same type.
        /// </summary>
        public override void RemovePattern()
        {
            (Parent as PatternTreeViewModel<TEnum, TPattern>).Children.Remove(this);
        }

        void LoadFromFile(MatchObjectTypes objectType, TEnum patternType)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".txt";
            dlg.Filter = "Text documents (.txt)|*.txt";

            if (dlg.ShowDialog() == true)
            {
                try
                {
                    // All lines are read before any child is added, so a read error adds nothing;
                    // each line, empty ones included, becomes one child whose MatchObject is the
                    // line text.
                    foreach (String s in File.ReadAllLines(dlg.FileName, Encoding.GetEncoding("iso-8859-1")))
                    {
                        TPattern pattern = new TPattern();
                        pattern.SetMatchLogic(MatchLogic.All);
                        pattern.PatternTypeString = patternType.ToString();
                        pattern.MatchObject = s;
                        pattern.MatchObjectType = objectType;

                        Children.Add(new PatternTreeViewModel<TEnum, TPattern>(this, pattern, AllowAllPatternTypes));
                    }
                }
                catch (Exception err)
                {
                    // Failures while adding children leave the ones already added in place.
                    MessageHandler.SendPopupError(Properties.Resources.Message_PatternLoading_Title, String.Format(Properties.Resources.Message_Error_LoadingPatterns, dlg.FileName, err.Message));
                }
            }
        }

        public override void LoadChildren()
        {
            MessageHandler.Log(this.GetType().Name + " - LoadChildren - Begin", 1);
            this.Children.SuspendNotifications();
            // Rebuilding in list order leaves child i wrapping Pattern.Patterns[i].
            Children.Clear();

            foreach (BasePattern subPattern in Pattern.Patterns)
            {
                Children.Add(new PatternTreeViewModel<TEnum, TPattern>(this, subPattern, AllowAllPatternTypes));
            }
            this.Children.ResumeNotifications();
            MessageHandler.Log(this.GetType().Name + " - LoadChildren - End", -1);
        }

        public override void ComposeContextMenuTree()
        {
            ContextMenuItems.Clear();
            // REMOVE depends only on the parent being a node of the same type, so a root node
            // cannot remove itself.
            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.Message_Add, base.RunContextCommand, CanAddPattern, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.Message_Remove, base.RunContextCommand, (this.Parent is PatternTreeViewModel<TEnum, TPattern>), "/SolveRia;component/Images/a.cancel.png"));
            
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.Message_Copy, base.RunContextCommand, true, "/SolveRia;component/Images/a.copy.png"));
            ContextMenuItems.Add(new ContextMenuItem("PASTE", Properties.Resources.ContextMenu_Paste, base.RunContextCommand, CanPastePattern, "/SolveRia;component/Images/a.paste.png"));
            
            ContextMenuItems.Add(new ContextMenuItem(true));
            // Loading from file is enabled only when MatchLogic is neither All nor Empty; each
            // sub-menu gets one entry per pattern type, named prefix plus type, such as
            // LOADFROMFILEREGEXFileName.
            ContextMenuItem subMenuLoadFromFile = new ContextMenuItem("LOADFROMFILE", Properties.Resources.Message_LoadFromFile, base.RunContextCommand, Pattern.MatchLogic != MatchLogic.All && Pattern.MatchLogic != MatchLogic.Empty);
            ContextMenuItem subMenuLoadFromFileRegEx = new ContextMenuItem("LOADFROMFILEREGEX", Properties.Resources.Message_LoadAsRegex, base.RunContextCommand, true);
            ContextMenuItem subMenuLoadFromFileFixed = new ContextMenuItem("LOADFROMFILEFIXED", Properties.Resources.Message_LoadAsFixed, base.RunContextCommand, true);
            foreach (KeyValuePair<string, string> item in PatternTypesList)
            {
                subMenuLoadFromFileRegEx.SubItems.Add(new ContextMenuItem("LOADFROMFILEREGEX" + item.Key, item.Key, base.RunContextCommand, true));
                subMenuLoadFromFileFixed.SubItems.Add(new ContextMenuItem("LOADFROMFILEFIXED" + item.Key, item.Key, base.RunContextCommand, true));
            }
            subMenuLoadFromFile.SubItems.Add(subMenuLoadFromFileRegEx);
            subMenuLoadFromFile.SubItems.Add(subMenuLoadFromFileFixed);
            ContextMenuItems.Add(subMenuLoadFromFile);
            
        }

        protected override void RunContext(String param)
        {
            // Commands are compared upper-cased, so they match in any case.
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

            if (param.ToUpper().StartsWith("LOADFROMFILE"))
            {
                // For LOADFROMFILEREGEXFileName, upper-casing and stripping the prefix give
                // REGEXFILENAME, whose first five characters REGEX choose the mode; the type name
                // is then cut from the original-case string, giving FileName for the
                // case-sensitive Enum.Parse.
                switch (param.ToUpper().Replace("LOADFROMFILE", "").Substring(0, 5))
                {
                    case "REGEX":
                        LoadFromFile(MatchObjectTypes.Regex, (TEnum)Enum.Parse(typeof(TEnum), param.Replace("LOADFROMFILEREGEX", "")));
                        break;
                    case "FIXED":
                        LoadFromFile(MatchObjectTypes.Fixed, (TEnum)Enum.Parse(typeof(TEnum), param.Replace("LOADFROMFILEFIXED", "")));
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Values run 0 to 12 in declaration order; DatePeriod is set to 22, so values in between
        /// are unused.
        /// </summary>
        public enum FilePatternTypes
        {
            [System.ComponentModel.Description("All - Patterns are ignored")]
            All = 0,
            [System.ComponentModel.Description("Batch Import Field")]
            BatchImportField,
            FileExtension,
            FileName,
            FolderName,
            Locator,
            ParentFolderLvl1,
            ParentFolderLvl2,
            ParentFolderLvl3,
            [System.ComponentModel.Description("PDF - Protected")]
            PdfProtected,
            [System.ComponentModel.Description("PDF - Signed")]
            PdfSigned,
            [System.ComponentModel.Description("PDF - Image + Text")]
            PdfText,
            [System.ComponentModel.Description("Script")]
            Script,
            DatePeriod = 22
        }

        /// <summary>
        /// Body is declared first but numbered 4; From, To and Subject take 1 to 3, value 5 is
        /// unassigned, and implicit members continue from PdfProtected, Locator and Script, so
        /// BatchImportField is 15.
        /// </summary>
        public enum MailPatternTypes
        {
            [System.ComponentModel.Description("All - Patterns are ignored")]
            All = 0,
            Body = 4,
            From = 1,
            To = 2,
            Subject = 3,
            [System.ComponentModel.Description("PDF - Protected")]
            PdfProtected = 6,
            [System.ComponentModel.Description("PDF - Signed")]
            PdfSigned,
            [System.ComponentModel.Description("PDF - Image + Text")]
            PdfText,
            [System.ComponentModel.Description("Locator")]
            Locator = 9,
            [System.ComponentModel.Description("Attachment Count Include")]
            AttCountInclude,
            [System.ComponentModel.Description("Attachment Count Exclude")]
            AttCountExclude,
            [System.ComponentModel.Description("Mail folder")]
            MailFolder,
            [System.ComponentModel.Description("Script")]
            Script = 13,
            BodyHtml,
            [System.ComponentModel.Description("Batch Import Field")]
            BatchImportField,
            DatePeriod = 22
        }
    }
}
