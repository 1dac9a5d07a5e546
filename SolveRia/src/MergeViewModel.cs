using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CEActMerge.Settings;
using WorkflowBase = CEImport.Settings.Workflow;

namespace SolveRia
{
    /// <summary>
    /// Class MergeViewModel.
    /// </summary>
    public class MergeViewModel : SettingsProfileViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeViewModel"/> class.
        /// </summary>
        /// <param name="selectedProfile">The selected profile.</param>
        /// <param name="parent">The parent.</param>
        public MergeViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) 
            : base(selectedProfile, parent)
        {

        }

        #endregion



        #region Properties

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public MergeSettings Settings
        {
            // The cast throws unless the profile is a MergeSettings.
            get { return (MergeSettings)SelectedProfile; }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged("Settings");
            }
        }

        /// <summary>
        /// Gets or sets the type of the merge.
        /// </summary>
        /// <value>The type of the merge.</value>
        public MergeTypes MergeType
        {
            get { return Settings.MergeType; }
            set
            {
                // A notification is raised only on a real change, and the two visibilities that
                // depend on the merge type are raised together with it.
                if (Settings.MergeType != value)
                {
                    Settings.MergeType = value;

                    OnPropertyChanged("MergeType");
                    OnPropertyChanged("MergeMediaVisibility");
                    OnPropertyChanged("RestrictToParentVisibility");
                }
            }
        }

        /// <summary>
        /// Gets the merge types list.
        /// </summary>
        /// <value>The merge types list.</value>
        public IEnumerable<KeyValuePair<string, string>> MergeTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MergeTypes>();
            }
        }

        /// <summary>
        /// Gets or sets the merge count.
        /// </summary>
        /// <value>The merge count.</value>
        public int MergeCount
        {
            get { return Settings.MergeCount; }
            set
            {
                if (Settings.MergeCount != value)
                {
                    Settings.MergeCount = value;

                    OnPropertyChanged("MergeCount");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow merge count mismatch].
        /// </summary>
        /// <value><c>true</c> if [allow merge count mismatch]; otherwise, <c>false</c>.</value>
        public bool AllowMergeCountMismatch
        {
            get { return Settings.AllowMergeCountMismatch; }
            set
            {
                if (Settings.AllowMergeCountMismatch != value)
                {
                    Settings.AllowMergeCountMismatch = value;

                    OnPropertyChanged("AllowMergeCountMismatch");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [merge media].
        /// </summary>
        /// <value><c>true</c> if [merge media]; otherwise, <c>false</c>.</value>
        public bool MergeMedia
        {
            get { return Settings.MergeMedia; }
            set
            {
                if (Settings.MergeMedia != value)
                {
                    Settings.MergeMedia = value;
                    OnPropertyChanged("MergeMedia");
                }
            }
        }

        /// <summary>
        /// Gets the merge media visibility.
        /// </summary>
        /// <value>The merge media visibility.</value>
        public Visibility MergeMediaVisibility
        {
            get
            {
                // Merge media applies to every merge type except None.
                if (MergeType != MergeTypes.None)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [restrict to parent].
        /// </summary>
        /// <value><c>true</c> if [restrict to parent]; otherwise, <c>false</c>.</value>
        public bool RestrictToParent
        {
            get { return Settings.RestrictToParent; }
            set
            {
                if (Settings.RestrictToParent != value)
                {
                    Settings.RestrictToParent = value;
                    OnPropertyChanged("RestrictToParent");
                }
            }
        }

        /// <summary>
        /// Gets the restrict to parent visibility.
        /// </summary>
        /// <value>The restrict to parent visibility.</value>
        public Visibility RestrictToParentVisibility
        {
            get
            {
                // Restrict to parent is shown only for the two merge types that work on segments
                // or inserted documents.
                if (MergeType == MergeTypes.MergeAllSegments || MergeType == MergeTypes.MergeToDocumentsInserted)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets or sets the name of the document type.
        /// </summary>
        /// <value>The name of the document type.</value>
        public string DocumentTypeName
        {
            get { return Settings.DocumentTypeName; }
            set
            {
                // A null current name always counts as changed; the value is compared with Equals
                // for everything else.
                if (Settings.DocumentTypeName == null || !Settings.DocumentTypeName.Equals(value))
                {
                    Settings.DocumentTypeName = value;

                    OnPropertyChanged("DocumentTypeName");
                }
            }
        }

        /// <summary>
        /// Gets the document type names list.
        /// </summary>
        /// <value>The document type names list.</value>
        public List<string> DocumentTypeNamesList
        {
            // With a parent, the names come from the document types of the nearest enclosing
            // workflow, sorted. Without a parent, the only entry is the current name, which can be
            // null.
            get
            {
                List<string> docTypeNames = new List<string>();
                //Felterne skal hentes fra den pågældende WF		
                if (Parent != null)
                {
                    //Get Parent to find the Flow	
                    TreeViewItemViewModel p1 = Parent;
                    // Walks up the tree until it reaches a workflow view model; if there is none,
                    // the list stays empty.
                    while (p1 != null && !(p1 is WorkflowViewModel))
                    {
                        p1 = p1.Parent;
                    }
                    if (p1 != null)
                    {
                        //Get Parent to the found Flow	
                        TreeViewItemViewModel p2 = this;
                        // This walk has no null check, so it throws if no
                        // BaseProfileSelectViewModel lies above this node, and its result is never
                        // used.
                        while (!(p2 is BaseProfileSelectViewModel))
                        {
                            p2 = p2.Parent;
                        }

                        docTypeNames = ((p1 as WorkflowViewModel).Workflow as WorkflowBase).DocumentTypesInFlow.Select(p => p.Name).OrderBy(p => p).ToList();
                    }
                }
                else
                {
                    docTypeNames.Add(Settings.DocumentTypeName);
                }

                return docTypeNames;
            }
        }

        #endregion
    }
}
