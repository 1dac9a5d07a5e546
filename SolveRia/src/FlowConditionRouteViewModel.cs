/*
 * Binds a flow-condition settings profile to the UI. FlowConditionSettingsViewModel holds one
 * FlowConditionRouteViewModel per route in Settings.Routes, and its context menu adds and removes
 * routes. After the view-model list is built, a collection-changed handler mirrors adds and
 * removes into Settings.Routes so the two keep the same order. Each route view model writes name,
 * description and condition type straight into its FlowConditionRoute and rebuilds its condition
 * child whenever the type changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using Telerik.Windows.Data;

using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;

using CEActCondition.Settings;

using CECommonUI;
using CEImport.Settings;

namespace SolveRia
{
    public partial class FlowConditionRouteViewModel : TreeViewItemViewModel
    {

        private TreeViewItemViewModel flowConditionTypeVm;

        public FlowConditionRouteViewModel(FlowConditionRoute settings, Workflow workflow, TreeViewItemViewModel parent) : base(parent,false)
        {
            Settings = settings;
            Workflow = workflow;
            RefreshConditionType();
        }

        #region Properties

        internal Workflow Workflow { get; set; }

        public FlowConditionRoute Settings { get; set; }
        /// <summary>
        /// The type is changed through UpdateFlowConditionType, and then the condition child is
        /// rebuilt.
        /// </summary>
        public FlowConditionTypes ConditionType
        {
            get { return Settings.FlowConditionType; }
            set
            {
                if (value != Settings.FlowConditionType)
                {
                    Settings.UpdateFlowConditionType(value);
                    OnPropertyChanged("ConditionType");
                    RefreshConditionType();
                }
            }
        }
        public override string Name
        {
            get { return Settings.Name; }
            // A route gets a fresh Guid the first time its name changes while its Id is still the
            // empty Guid.
            set
            {
                if (!value.Equals(Settings.Name))
                {
                    Settings.Name = value;
                    OnPropertyChanged("Name");
                    if (Settings.Id.Equals(default(Guid)))
                        Settings.Id = Guid.NewGuid();
                }
            }
        }

        public string DisplayName
        {
            get { return Settings.DisplayName; }
            set
            {
                if (Settings.DisplayName != value)
                {
                    Settings.DisplayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }
        public string Description
        {
            get { return Settings.Description; }
            set
            {
                if (Settings.Description != value)
                {
                    Settings.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }


        public IEnumerable<KeyValuePair<string, string>> ConditionTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<FlowConditionTypes>(); }
        }

        public TreeViewItemViewModel FlowConditionTypeVm
        {
            get
            {
                return flowConditionTypeVm;
            }
            set
            {
                flowConditionTypeVm = value;
                OnPropertyChanged("FlowConditionTypeVm");
            }
        }

        #endregion
    }

    public class FlowConditionSettingsViewModel : SettingsProfileViewModel
    {
        private FlowConditionRouteViewModel selectedRouteVm;
        private RadObservableCollection<FlowConditionRouteViewModel> routeVmList;

        public FlowConditionSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            // The routes already exist in Settings.Routes. The handler is attached only after this
            // loop, so these adds are not echoed back into the settings.
            RouteVmList.SuspendNotifications();
            foreach (FlowConditionRoute route in Settings.Routes)
            {
                RouteVmList.Add(new FlowConditionRouteViewModel(route, Workflow, parent));
            }
            RouteVmList.ResumeNotifications();

            if (RouteVmList.Count > 0)
                SelectedRouteVm = RouteVmList[0];
            RouteVmList.CollectionChanged += DocumentTypeVmList_CollectionChanged;
        }


        #region Properties
        public FlowConditionSettings Settings
        {
            get { return (FlowConditionSettings)SelectedProfile; }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged("Settings");
            }
        }

        public FlowConditionRouteViewModel SelectedRouteVm
        {
            get { return selectedRouteVm; }
            set
            {
                selectedRouteVm = value;
                OnPropertyChanged("SelectedRouteVm");
            }
        }

        /// <summary>
        /// The grandparent is expected to be the WorkflowViewModel. Otherwise this is null, and
        /// routes are built with a null workflow.
        /// </summary>
        private Workflow Workflow
        {
            get
            {
                return (Parent?.Parent as WorkflowViewModel)?.Workflow;
            }
        }

        public RadObservableCollection<FlowConditionRouteViewModel> RouteVmList
        {
            get
            {
                if (routeVmList == null)
                    routeVmList = new RadObservableCollection<FlowConditionRouteViewModel>();
                return routeVmList;
            }
        }

        /// <summary>
        /// On Add, the route's settings are moved to the index the view model now has. Remove and
        /// then Insert avoids a duplicate when the route was already appended, as AddRoute does.
        /// For example, with two routes the third is appended at index 2 and reinserted at index 2.
        /// Only the first new or old item is handled. Reset is ignored, and any other action, such
        /// as Move or Replace, throws.
        /// </summary>
        private void DocumentTypeVmList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    index = RouteVmList.IndexOf((FlowConditionRouteViewModel)e.NewItems[0]);
                    Settings.Routes.Remove(((FlowConditionRouteViewModel)e.NewItems[0]).Settings);
                    Settings.Routes.Insert(index, ((FlowConditionRouteViewModel)e.NewItems[0]).Settings);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Settings.Routes.Remove((e.OldItems[0] as FlowConditionRouteViewModel).Settings);
                    break;
                default:
                    throw new Exception("Unhandled ClassificationDocumentTypes observablecollection action: " + e.Action.ToString());
                case NotifyCollectionChangedAction.Reset:
                    break;
            }
        }
        #endregion


        public override void ComposeContextMenu()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
            // Remove is enabled only while a route is selected.
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedRouteVm != null, "/SolveRia;component/Images/a.cancel.png"));
        }


        protected override void RunContext(string param)
        {
            // Commands are matched regardless of case, and unknown ones are ignored.
            switch (param.ToUpper())
            {
                case "ADD":
                    AddRoute();
                    break;
                case "REMOVE":
                    RemoveRoute();
                    break;
                default:
                    break;
            }
        }
        private void RemoveRoute()
        {
            // Every route whose name matches the selected one exactly is removed from the
            // settings. The Remove handler then finds nothing left to remove.
            Settings.Routes.RemoveAll(p => p.Name.Equals(SelectedRouteVm.Settings.Name));
            RouteVmList.Remove(SelectedRouteVm);
        }

        private void AddRoute()
        {
            // The first candidate is "<Condition{count+1}>", and the number is raised until no
            // route name matches ignoring case. For example, with "<Condition1>" and
            // "<Condition3>", count is 2, so "<Condition3>" clashes and "<Condition4>" is used.
            int index = Settings.Routes.Count;
            string newName = "<Condition" + (index + 1) + ">";
            while (Settings.Routes.Any(p => p.Name.Equals(newName, StringComparison.OrdinalIgnoreCase)))
            {
                newName = "<Condition" + (++index + 1) + ">";
            }
            Settings.Routes.Add(new FlowConditionRoute()
            {
                Name = newName,
            });
            // The route is passed this view model's own parent, as in the constructor. The Add
            // handler then reinserts its settings at the last index, where they already sit.
            RouteVmList.Add(new FlowConditionRouteViewModel(Settings.Routes.Last(), Workflow, Parent));
        }

        public bool IsSaveChecked { get; set; }

        /// <summary>
        /// The base disposal runs only for an explicit dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
        }
    }
}
