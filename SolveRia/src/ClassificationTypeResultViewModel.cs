/*
 * Edits the result part of a classification pattern: whether the result is optional and which
 * document type it maps to. The document type choices come from the nearest
 * ClassificationViewModel above this node in the tree. Selecting one stores only its Guid key and
 * makes the parent re-read its Name and ErrDesc.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using CEActClassification.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveRia
{
    public sealed class ClassificationTypeResultViewModel : TreeViewItemViewModel
    {
        #region Members
        /// <summary>
        /// Holds the list last fetched by DocumentTypesList; the getter fetches it again on every
        /// read.
        /// </summary>
        private List<KeyValuePair<Guid, string>> documentTypesList;
        #endregion

        #region Constructors
        public ClassificationTypeResultViewModel(TreeViewItemViewModel parent, ClassificationTypeResult type) : base(parent, false)
        {
            Settings = type;
        }
        #endregion

        #region Properties
        public ClassificationTypeResult Settings { get; set; }

        public bool IsOptionalResult
        {
            get
            {
                return Settings.IsOptionalResult;
            }
            set
            {
                if (Settings.IsOptionalResult != value)
                {
                    Settings.IsOptionalResult = value;
                    OnPropertyChanged(nameof(IsOptionalResult));
                }
            }
        }

        public KeyValuePair<Guid, string> SelectedDocumentType
        {
            get
            {
                // An unset id (Guid.Empty) shows the first document type, and First needs the list
                // to hold at least one entry. Otherwise the matching pair is returned, or a
                // default pair with an empty Guid and a null name if no id matches.
                if (Settings.DocumentTypeId == default)
                {
                    return DocumentTypesList.First();
                }
                return DocumentTypesList.FirstOrDefault(p => p.Key == Settings.DocumentTypeId);
            }
            set
            {
                Settings.DocumentTypeId = value.Key;
                OnPropertyChanged(nameof(SelectedDocumentType));
                Parent.OnPropertyChanged(nameof(Name));
                Parent.OnPropertyChanged(nameof(ClassificationPatternTreeViewModel.ErrDesc));
            }
        }

        public List<KeyValuePair<Guid, string>> DocumentTypesList
        {
            get
            {
                TreeViewItemViewModel p = Parent;
                // Walks up the parents until it reaches a ClassificationViewModel or runs out of
                // parents.
                while (p is not null && p is not ClassificationViewModel)
                {
                    p = p.Parent;
                }

                documentTypesList = (p as ClassificationViewModel).DocumentTypesStringList;
                return documentTypesList;
            }
        }
        #endregion
    }
}
