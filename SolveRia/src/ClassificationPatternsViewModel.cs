/*
 * Presents a list of classification patterns as tree items and keeps that list in step with edits
 * made through the tree. The constructor stores the list, then reads PatternTreeViewItems, which
 * builds one child view model per pattern on first access, and only afterwards subscribes to
 * CollectionChanged, so the initial fill is not echoed back into the list. Later additions, such
 * as AddPattern from the ADD context menu entry, reach the list only through that handler.
 */
using CECommon.Structures;
using CEActClassification;
using CECommon;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using CECommon.Settings;
using System.Windows.Media.TextFormatting;
using Telerik.Windows.Controls.Docking;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Drawing;
using Font = System.Drawing.Font;
using FontFamily = System.Drawing.FontFamily;
using Telerik.Windows.Documents.Fixed.Model.Fonts;
using Telerik.Windows.Controls.Diagrams.Core;
using Microsoft.Win32;
using System.Security.Policy;
using CEActClassification.Settings;
using Telerik.Windows.Controls.Diagrams.Extensions;
using System.Text.Json;
using System.Linq;
using static SolveRia.MainWindow;
using System.Windows.Media.Effects;

namespace SolveRia
{
    public sealed class ClassificationPatternsViewModel : CECommonUI.TreeViewItemViewModel
    {

        /// <summary>
        /// The caller's list itself, not a copy, so the edits made by the collection handler are
        /// visible to whoever passed it in.
        /// </summary>
        private System.Collections.Generic.List<ClassificationPattern>Patterns{ get; set;}

        private Telerik.Windows.Data.RadObservableCollection<ClassificationPatternTreeViewModel> patternTreeViewItems;
        public Telerik.Windows.Data.RadObservableCollection<ClassificationPatternTreeViewModel> PatternTreeViewItems
        {
            get
            {
                // Built once on first read; Patterns must already be set, or the foreach has no
                // list to walk.
                if (patternTreeViewItems == null)
                {
                    patternTreeViewItems = new Telerik.Windows.Data.RadObservableCollection<ClassificationPatternTreeViewModel>();
                    foreach (ClassificationPattern pattern in Patterns)
                        patternTreeViewItems.Add(new ClassificationPatternTreeViewModel(this, pattern));
                }

                return patternTreeViewItems;
            }

        }

        private ClassificationPatternTreeViewModel selectedPattern;
        public ClassificationPatternTreeViewModel SelectedPattern
        {
            get => selectedPattern;
            // Raises the change notification on every set, even when the same item is assigned
            // again.
            set
            {
                selectedPattern = value;
                OnPropertyChanged(nameof(SelectedPattern));
            }
        }

        public ClassificationPatternsViewModel(System.Collections.Generic.List<ClassificationPattern> patterns, ClassificationViewModel parent)
        {
            Patterns = patterns;
            Parent= parent;

            // Subscribing after the getter has filled the collection keeps the initial items from
            // being added to Patterns a second time.
            PatternTreeViewItems.CollectionChanged += Children_CollectionChanged;
        }



        // Keep the pattern list in sync when an item is added to or removed from the tree view items
        private void Children_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only the first entry of NewItems or OldItems is handled. Reset changes nothing, and
            // any other action, such as Move or Replace, throws.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Position comes from the base Children collection; -1 means the item is not
                    // there.
                    var index = Children.IndexOf((CECommonUI.TreeViewItemViewModel)e.NewItems[0]);

                    // Removing first avoids a duplicate, so a pattern already in the list ends up
                    // only at its new position. For example, at Children index 2 it is inserted at
                    // 2; at -1 it is appended.
                    Patterns.Remove(((ClassificationPatternTreeViewModel)e.NewItems[0]).Pattern);
                    if (index >= 0)
                        Patterns.Insert(index, ((ClassificationPatternTreeViewModel)e.NewItems[0]).Pattern); 
                    else
                        Patterns.Add(((ClassificationPatternTreeViewModel)e.NewItems[0]).Pattern);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    Patterns.Remove(((ClassificationPatternTreeViewModel)e.OldItems[0]).Pattern);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    throw new System.Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
            }
        }

        protected void SendMessage(ProgressMessage message)
        {
            // Error messages go to SendError; every other type goes to SendMessage.
            if (message.Type == ProgressTypes.Error)
                CECommonUI.MessageHandler.SendError(message.Text);
            else
                CECommonUI.MessageHandler.SendMessage(message.Text);
        }


        private string patternTestValue;
        public string PatternTestValue
        {
            get => patternTestValue;
            set
            {
                // Notifies only on a real change; string.Equals compares ordinally, so a change in
                // letter case alone still counts.
                if (!string.Equals(patternTestValue, value))
                {
                    patternTestValue = value;
                    OnPropertyChanged(nameof(PatternTestValue));
                }
            }
        }

        #region Context Menu

        public override void ComposeContextMenuTree()
        {
            // Cleared first so that composing again does not pile up duplicate entries.
            this.ContextMenuItems.Clear();
            this.ContextMenuItems.Add(new CECommonUI.ContextMenuItem("ADD", SolveRia.Properties.Resources.ContextMenu_Add, this.RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
        }

        protected override void RunContext(string param)
        {
            // The command name is compared without regard to case; any other parameter is ignored.
            if (param.ToUpper() == "ADD")
                AddPattern();
        }

        #endregion


        #region Command Implementations

        public void AddPattern()
        {
            // New patterns start as Document-type regular-expression patterns that use
            // ClassificationTypeAll.
            var newpattern = new ClassificationPattern()
            {
                 ClassificationType = ClassificationTypes.Document,
                 MatchLogic = MatchLogic.RegEx,
                 ClassificationTypeObject = new CEActClassification.Settings.ClassificationTypeAll()
            };

            // Not added to Patterns directly: adding to the tree items raises CollectionChanged,
            // and the handler inserts the pattern into the list.
            PatternTreeViewItems.Add(new ClassificationPatternTreeViewModel(this, newpattern));
        }



        #endregion

    }
}
