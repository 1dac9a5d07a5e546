/*
 * Wraps a DocumentType as a tree node so that a nested hierarchy of document types can be edited
 * in a tree view. The constructor builds child nodes recursively from DocumentType.DocumentTypes.
 * It then subscribes to its own Children collection, so later adds and removes in the tree are
 * copied back into that model list. Context-menu commands add a uniquely named child or remove
 * this node. A real rename, an add or a remove clears the main view model's
 * DocumentTypesStringList.
 */
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace SolveRia
{
    public sealed class ClassificationDocumentTypeTreeViewModel : TreeViewItemViewModel
    {
        private ClassificationViewModel MainParent { get; set; }
        public DocumentType DocumentType { get; private set; }
        private PatternTypeSimpleViewModel patternTypeVm = null;
        public PatternTypeSimpleViewModel PatternTypeVm
        {
            get { return patternTypeVm; }
            set
            {
                if (patternTypeVm != value)
                {
                    patternTypeVm = value;
                    OnPropertyChanged("PatternTypeVm");
                }
            }
        }

        public ClassificationDocumentTypeTreeViewModel(TreeViewItemViewModel parent, DocumentType documentType, ClassificationViewModel mainParent)
            : base(parent, false)
        {
            DocumentType = documentType;
            IsExpanded = true;
            MainParent = mainParent;
            // Children are loaded before the CollectionChanged subscription, so building the
            // initial nodes does not rewrite DocumentType.DocumentTypes.
            LoadChildren();
            Children.CollectionChanged += Children_CollectionChanged;
        }

        public override string Name
        {
            get { return DocumentType.Name; }
            set
            {
                if (!value.Equals(DocumentType.Name))
                {
                    DocumentType.Name = value;
                    OnPropertyChanged("Name");
                    // A type that still has a default Id gets a fresh Guid the first time it is
                    // renamed.
                    if (DocumentType.Id == default)
                    {
                        DocumentType.Id = Guid.NewGuid();
                    }
                    MainParent.DocumentTypesStringList.Clear();
                }
            }
        }
        public string DisplayName
        {
            // Reads as an empty string when the display name equals the name; for example, Name
            // "Invoice" with DisplayName "Invoice" gives "".
            get { return DocumentType.DisplayName.Equals(Name) ? "" : DocumentType.DisplayName; }
            set
            {
                if (DocumentType.DisplayName != value)
                {
                    DocumentType.DisplayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        /// <summary>
        /// Walks up from this node through parents that are document-type nodes and returns a
        /// message if mergePattern is this node's type or any ancestor's; otherwise it returns
        /// null. The walk stops at the first parent of another kind.
        /// </summary>
        public string CanDropPattern(DocumentType mergePattern)
        {
            var target = this as ClassificationDocumentTypeTreeViewModel;
            while (target != null)
            {
                if (target.DocumentType == mergePattern)
                {
                    return "Pattern cannot be added to itself or its children";
                }
                target = target.Parent as ClassificationDocumentTypeTreeViewModel;
            }
            return null;
        }

        internal void RefreshView()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("Icon");
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first new item is handled. Its type is removed before being
                    // inserted at the node's index in Children, so a type already in the list is
                    // moved rather than added twice.
                    var newIndex = Children.IndexOf((TreeViewItemViewModel)e.NewItems[0]);
                    DocumentType.DocumentTypes.Remove(((ClassificationDocumentTypeTreeViewModel)e.NewItems[0]).DocumentType);
                    DocumentType.DocumentTypes.Insert(newIndex, ((ClassificationDocumentTypeTreeViewModel)e.NewItems[0]).DocumentType);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    DocumentType.DocumentTypes.Remove((e.OldItems[0] as ClassificationDocumentTypeTreeViewModel).DocumentType);
                    break;
                // Reset leaves the model list as it is.
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Move and Replace actions throw.
                    throw new Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
            }
        }

        public void AddPattern()
        {
            // Candidate names start at the child count plus one and count up until no type in
            // Settings.DocumentTypesAll has that name, ignoring case. For example, with two
            // children and "<DocumentType3>" already used anywhere, the new name is
            // "<DocumentType4>".
            var counter = Children.Count + 1;
            var newName = "<DocumentType" + counter.ToString() + ">";
            var allDoctypes = MainParent.Settings.DocumentTypesAll;
            while (allDoctypes.Any(p => p.Name.Equals(newName, StringComparison.OrdinalIgnoreCase)))
            {
                newName = "<DocumentType" + (++counter).ToString() + ">";
            }

            // The new type's ParentPath and ParentPathDisplay are this type's paths plus " > " and
            // its name or display name, or just the name or display name when this type's path is
            // blank. Adding the node to Children fires the handler that inserts the type into
            // DocumentTypes.
            Children.Add(new ClassificationDocumentTypeTreeViewModel(this, new DocumentType(newName)
            {
                ParentId = DocumentType.Id,
                ParentPath = !string.IsNullOrWhiteSpace(DocumentType.ParentPath) ? DocumentType.ParentPath + " > " + DocumentType.Name : DocumentType.Name,
                ParentPathDisplay = !string.IsNullOrWhiteSpace(DocumentType.ParentPathDisplay) ? DocumentType.ParentPathDisplay + " > " + DocumentType.DisplayName : DocumentType.DisplayName
            }, MainParent));
        }

        public void RemovePattern()
        {
            // Removes this node from whichever container holds it. A parent document-type node's
            // handler also drops the type from its DocumentTypes; otherwise the node is removed
            // from the main view model's top-level list.
            if ((this.Parent as ClassificationDocumentTypeTreeViewModel) is not null)
            {
                (this.Parent as ClassificationDocumentTypeTreeViewModel).Children.Remove(this);
            }
            if ((this.Parent as ClassificationViewModel) is not null)
            {
                (this.Parent as ClassificationViewModel).DocumentTypeVmList.Remove(this);
            }
        }

        public override void LoadChildren()
        {
            MessageHandler.Log(this.GetType().Name + " - LoadChildren - Begin", 1);
            Children.SuspendNotifications();
            Children.Clear();
            foreach (var child in DocumentType.DocumentTypes)
            {
                // Each child node's constructor loads that child's own children, so the whole
                // subtree is built.
                Children.Add(new ClassificationDocumentTypeTreeViewModel(this, child, MainParent));
            }
            Children.ResumeNotifications();
            IsExpanded = true;
            MessageHandler.Log(this.GetType().Name + " - LoadChildren - End", -1);
        }


        public override void ComposeContextMenuTree()
        {
            // The menu is rebuilt on each call. The ADD and REMOVE entries go through
            // RunContextCommand to RunContext.
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.Message_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.Message_Remove, RunContextCommand, true, "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
        }

        protected override void RunContext(string param)
        {
            // Commands are matched case-insensitively through ToUpper, and unknown commands are
            // ignored.
            switch (param.ToUpper())
            {
                case "ADD":
                    AddPattern();
                    MainParent.DocumentTypesStringList.Clear();
                    break;
                case "REMOVE":
                    RemovePattern();
                    MainParent.DocumentTypesStringList.Clear();
                    break;
                default:
                    break;
            }
        }
    }
}
