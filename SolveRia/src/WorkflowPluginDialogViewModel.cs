/*
 * Backs a dialog that adds plugin-based activities to a workflow. AvailableList copies
 * CEBaseSettings.Plugins on each read. AddAssignedActivity wraps the selected plugin in a
 * container of type Undefined, and RemoveAssignedActivity deletes a container by index; both raise
 * change notifications for the two lists. Save, run through SaveCommand with the dialog window,
 * appends the assigned containers to the workflow under unique names. It then moves the fixed
 * activity types to the front and closes the window with a true DialogResult.
 */
using CECommon;
using CECommon.Interfaces;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class WorkflowPluginDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// The workflow that receives the assigned containers in Save, where its Activities list is
        /// replaced.
        /// </summary>
        CEImport.Settings.Workflow workflow;
        RadObservableCollection<CEImport.Settings.ActivityContainer> assignedList;
        IActivityPlugin selectedAvailable;
        int selectedAssignedIndex;
        private DelegateCommand saveCommand;
        private DelegateCommand addAssignedCommand;
        private DelegateCommand removeAssignedCommand;

        public WorkflowPluginDialogViewModel(CEImport.Settings.Workflow workflow)
        {
            this.workflow = workflow;
        }

        public List<IActivityPlugin> AvailableList
        {
            get
            {
                // A new list on each read, in the order that CEBaseSettings.Plugins yields.
                // Nothing is filtered out, so one plugin can be assigned several times.
                List<IActivityPlugin> tmpList = new List<IActivityPlugin>();
                foreach (var plug in CEBaseSettings.Plugins)
                    tmpList.Add(plug);
                    
                return tmpList;
            }
        }

        public RadObservableCollection<CEImport.Settings.ActivityContainer> AssignedList
        {
            get
            {
                if (assignedList == null)
                {
                    assignedList = new RadObservableCollection<CEImport.Settings.ActivityContainer>();
                }
                return assignedList;
            }
        }

        public IActivityPlugin SelectedAvailable
        {
            get { return selectedAvailable; }
            set
            {
                if (selectedAvailable != value)
                {
                    this.selectedAvailable = value;
                    this.OnPropertyChanged("SelectedAvailable");
                }
            }
        }

        public int SelectedAssignedIndex
        {
            get { return selectedAssignedIndex; }
            set
            {
                if (selectedAssignedIndex != value)
                {
                    this.selectedAssignedIndex = value;
                    this.OnPropertyChanged("SelectedAssignedIndex");
                }
            }
        }

        public DelegateCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // The parameter is cast to RadWindow, so the binding must pass the dialog
                    // window.
                    saveCommand = new DelegateCommand(p => Save((RadWindow)p), p => true);
                }
                return saveCommand;
            }
        }

        public DelegateCommand AddAssignedCommand
        {
            get
            {
                if (addAssignedCommand == null)
                {
                    addAssignedCommand = new DelegateCommand(p => AddAssignedActivity(), p => true);
                }
                return addAssignedCommand;
            }
        }

        public DelegateCommand RemoveAssignedCommand
        {
            get
            {
                if (removeAssignedCommand == null)
                {
                    removeAssignedCommand = new DelegateCommand(p => RemoveAssignedActivity(), p => true);
                }
                return removeAssignedCommand;
            }
        }

        protected void Save(RadWindow w)
        {
            // Containers are added one at a time, so each one is also checked against those added
            // before it.
            foreach (ActivityContainer container in AssignedList)
            {
                var containerIndex = 1;
                var containerName = container.Name;
                // Names are compared case-insensitively, and each suffix is built on the original
                // name. If "Load" and "load_1" already exist, the container becomes "Load_2".
                while (workflow.Activities.Any(p => p.Name.ToLower().Equals(containerName.ToLower())))
                    containerName = container.Name + "_" + containerIndex++;

                // The container's own Name is overwritten, so the same objects in AssignedList
                // carry the new names.
                container.Name = containerName;
                workflow.Activities.Add(container);
            }

            // Fixed activities move to the front as in the type dialog, and the rest go in after
            // the first fixed one. If no fixed activity was found, the rest keep their order.
            List<IActivityContainer> acts = new List<IActivityContainer>();
            foreach (CECommon.ActivityTypes type in workflow.FixedActivityTypes)
            {
                var act = workflow.Activities.FirstOrDefault(p => p.ActivityType == type);
                if (act != null)
                {
                    acts.Add(act);
                    workflow.Activities.Remove(act);
                }
            }
            acts.InsertRange(Math.Min(1, acts.Count), workflow.Activities);
            workflow.Activities = acts;

            (w).DialogResult = true;
            (w).Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                base.Dispose(true);
        }

        public void AddAssignedActivity()
        {
            CEImport.Settings.ActivityContainer newA = new CEImport.Settings.ActivityContainer();
            // The type is left Undefined and the current selection is stored as the plugin. Unlike
            // the type dialog, this adds no ordering step and no refresh.
            newA.ActivityType = CECommon.ActivityTypes.Undefined;
            newA.ActivityPlugin = SelectedAvailable;
            CEImport.Settings.ActivityContainer a = newA;
            AssignedList.Add(a);
            this.OnPropertyChanged("AssignedList");
            this.OnPropertyChanged("AvailableList");
            
            // Selects the first plugin of a newly built list.
            this.SelectedAvailable = this.AvailableList[0];
        }

        public void RemoveAssignedActivity()
        {
            // Guards against no selection (-1) and against an empty list before removing by index.
            if (SelectedAssignedIndex > -1 && AssignedList.Count > 0)
            {
                AssignedList.RemoveAt(SelectedAssignedIndex);
                this.OnPropertyChanged("AssignedList");
                this.OnPropertyChanged("AvailableList");
            }
        }
    }
}
