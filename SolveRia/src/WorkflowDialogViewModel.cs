/*
 * Backs a dialog that adds built-in activity types to a workflow. AvailableList is rebuilt on
 * every read from the ActivityTypes enum, filtered by what is already assigned or already in the
 * workflow, by the loaded application and by the cached license. AddAssignedActivity and
 * RemoveAssignedActivity edit AssignedList and then call RefreshActivitiesList, which reorders it
 * and raises change notifications so that bound views read AvailableList again. Save, run through
 * SaveCommand with the dialog window as its parameter, moves the workflow's fixed activity types
 * to the front, sets the window's DialogResult and closes it.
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
    public class WorkflowDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// The workflow being edited. AvailableList checks its Activities, and Save and
        /// RefreshActivitiesList follow the order of its FixedActivityTypes.
        /// </summary>
        CEImport.Settings.Workflow workflow;
        /// <summary>
        /// Created on the first read of AssignedList. It holds the containers chosen in this
        /// dialog.
        /// </summary>
        RadObservableCollection<CEImport.Settings.ActivityContainer> assignedList;
        CECommon.ActivityTypes selectedAvailable;
        /// <summary>
        /// Index into AssignedList that RemoveAssignedActivity uses; a negative value removes
        /// nothing.
        /// </summary>
        int selectedAssignedIndex;
        private DelegateCommand saveCommand;
        private DelegateCommand addAssignedCommand;
        private DelegateCommand removeAssignedCommand;

        public WorkflowDialogViewModel(CEImport.Settings.Workflow workflow) 
        {
            this.workflow = workflow;
        }

        public List<CECommon.ActivityTypes> AvailableList
        {
            get
            {
                // Start is never offered. StartBatch, StartOutput, EndBatch, EndOutput and
                // EndError are each offered only while no container of that type exists in
                // AssignedList or in the workflow, so a type already present is not offered again.
                // The result is sorted by enum name.
                var tmpList = Enum.GetValues(typeof(CECommon.ActivityTypes)).Cast<CECommon.ActivityTypes>()
                    .Where(p => p != CECommon.ActivityTypes.Start
                    && ((!AssignedList.Any(q => q.ActivityType == CECommon.ActivityTypes.StartBatch) && !this.workflow.Activities.Any(q => q.ActivityType == CECommon.ActivityTypes.StartBatch)) || p != CECommon.ActivityTypes.StartBatch)
                    && ((!AssignedList.Any(q => q.ActivityType == CECommon.ActivityTypes.StartOutput) && !this.workflow.Activities.Any(q => q.ActivityType == CECommon.ActivityTypes.StartOutput)) || p != CECommon.ActivityTypes.StartOutput)
                    && ((!AssignedList.Any(q => q.ActivityType == CECommon.ActivityTypes.EndBatch) && !this.workflow.Activities.Any(q => q.ActivityType == CECommon.ActivityTypes.EndBatch)) || p != CECommon.ActivityTypes.EndBatch)
                    && ((!AssignedList.Any(q => q.ActivityType == CECommon.ActivityTypes.EndOutput) && !this.workflow.Activities.Any(q => q.ActivityType == CECommon.ActivityTypes.EndOutput)) || p != CECommon.ActivityTypes.EndOutput)
                    && ((!AssignedList.Any(q => q.ActivityType == CECommon.ActivityTypes.EndError) && !this.workflow.Activities.Any(q => q.ActivityType == CECommon.ActivityTypes.EndError)) || p != CECommon.ActivityTypes.EndError)
                    ).Select(p => p)
                    .OrderBy(p => p.ToString()).ToList();

                // Outside the ImportConnector application, the batch and mapping types are dropped
                // even if the filter above kept them.
                if (CECommon.Global.LoadedPlugin != CECommon.Applications.ImportConnector)
                {
                    tmpList.Remove(CECommon.ActivityTypes.StartBatch); 
                    tmpList.Remove(CECommon.ActivityTypes.EndBatch);
                    tmpList.Remove(CECommon.ActivityTypes.MapSource);
                    tmpList.Remove(CECommon.ActivityTypes.UnmapTarget);
                }
                // A missing cached license counts as having no addons, so each addon-bound type is
                // hidden unless the license lists its addon.
                if(LicenseViewModel.LicenseCached == null || !LicenseViewModel.LicenseCached.Addons.Contains(CECommon.Addons.BarCodeRecognition))
                    tmpList.Remove(CECommon.ActivityTypes.BarCodeToZone);
                if (LicenseViewModel.LicenseCached == null || !LicenseViewModel.LicenseCached.Addons.Contains(CECommon.Addons.KofaxCapture))
                    tmpList.Remove(CECommon.ActivityTypes.BatchMerge);

                // These three types and Undefined are removed in every case.
                tmpList.Remove(CECommon.ActivityTypes.FindAndReplace);
                tmpList.Remove(CECommon.ActivityTypes.NullIf);
                tmpList.Remove(CECommon.ActivityTypes.DateAddTimespan);

                tmpList.Remove(CECommon.ActivityTypes.Undefined);
                
                // A new list is built on each read, so a notification for AvailableList is enough
                // to make the view show current results.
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

        public CECommon.ActivityTypes SelectedAvailable
        {
            get { return selectedAvailable; }
            set
            {
                // PropertyChanged is raised only on a real change, so assigning the same value
                // again sends nothing.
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
                    // The command parameter is cast to RadWindow, so the binding must pass the
                    // dialog window. The command is always executable.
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

        /// <summary>
        /// Reorders workflow.Activities from its own current content. For each fixed type, in
        /// FixedActivityTypes order, the first matching activity is pulled out into acts.
        /// </summary>
        protected void Save(RadWindow w)
        {
            List<CECommon.Interfaces.IActivityContainer> acts = new List<CECommon.Interfaces.IActivityContainer>();
            foreach (CECommon.ActivityTypes type in workflow.FixedActivityTypes)
            {
                var act = workflow.Activities.FirstOrDefault(p => p.ActivityType == type);
                if(act != null)
                {
                    acts.Add(act);
                    workflow.Activities.Remove(act);
                }
            }
            // The remaining activities go in at index 1, after the first fixed one, so any other
            // fixed ones end up behind them. With fixed [A, B] and others [x, y] the result is [A,
            // x, y, B]. If no fixed activity was found, acts is empty and they go in at index 0.
            acts.InsertRange(Math.Min(1, acts.Count), workflow.Activities);
            workflow.Activities = acts;

            (w).DialogResult = true;
            (w).Close();
        }

        /// <summary>
        /// Base cleanup runs only on explicit disposal; a call with false does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                base.Dispose(true);
        }

        public void AddAssignedActivity()
        {
            // A zero-valued selection adds nothing, but the selection is still reset at the end.
            if(this.SelectedAvailable != 0)
            {
                CEImport.Settings.ActivityContainer newA = new CEImport.Settings.ActivityContainer();
                newA.ActivityType = this.SelectedAvailable;
                CEImport.Settings.ActivityContainer a = newA;
                // The new container goes before the last assigned one whose type name contains
                // "Error". With [x, EndError], errorIndex is 1 and the result is [x, new,
                // EndError]. An index of 0 or -1 appends instead.
                int errorIndex = AssignedList.ToList().FindLastIndex(p => p.ActivityType.ToString().Contains("Error"));
                if (errorIndex > 0)
                    AssignedList.Insert(errorIndex, a); 
                else
                    AssignedList.Add(a);

                // The refresh reorders the list and makes the view read AvailableList again, so a
                // single-use type that was just added drops out.
                RefreshActivitiesList();
            }

            // Reads the recomputed list and selects its first entry in name order.
            this.SelectedAvailable = this.AvailableList[0];
        }

        public void RemoveAssignedActivity()
        {
            // Guards against no selection (-1) and against an empty list.
            if (SelectedAssignedIndex > -1 && AssignedList.Count > 0)
            {
                AssignedList.RemoveAt(SelectedAssignedIndex);
                RefreshActivitiesList();
            }
        }

        /// <summary>
        /// Splits the assigned containers into fixed ones, in FixedActivityTypes order, and the
        /// rest, then rebuilds the list as the rest followed by the fixed ones. Only the first
        /// container of each fixed type moves. With fixed types [A, B] and containers [B, x, A, y],
        /// the result is [x, y, A, B].
        /// </summary>
        internal void RefreshActivitiesList()
        {
            var tmpAssignedList = AssignedList.ToList();
            // With notifications suspended, the clear and the re-adds reach bound views as one
            // change at ResumeNotifications instead of one change per item.
            AssignedList.SuspendNotifications();
            AssignedList.Clear();
            foreach(var type in workflow.FixedActivityTypes)
            {
                var act = tmpAssignedList.FirstOrDefault(p => p.ActivityType == type);
                if (act != null)
                {
                    AssignedList.Add(act);
                    tmpAssignedList.Remove(act);
                }
            }
            AssignedList.InsertRange(tmpAssignedList, 0);
            AssignedList.ResumeNotifications();
            // AvailableList has no backing field, so this notification is what makes the view call
            // its getter again.
            this.OnPropertyChanged("AssignedList");
            this.OnPropertyChanged("AvailableList");
        }
    }
}
