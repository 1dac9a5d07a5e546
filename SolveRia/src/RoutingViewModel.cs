/*
 * Shows a routing profile for editing: the projects of ProjectsCollection.Projects as a check list
 * backed by the profile's ProjectIds, and the stop-after-routing flag. Ticking or unticking an
 * item adds or removes its project Id in Settings.ProjectIds directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CEActRouting.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;
using SolveRia.Helper_Classes;

namespace SolveRia
{
    /// <summary>
    /// View model of a routing profile: the projects documents are routed to, checked in
    /// the list of the configuration's projects.
    /// </summary>
    public class RoutingViewModel : SettingsProfileViewModel
    {
        public RoutingViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        public RoutingSettings Settings
        {
            get { return (RoutingSettings)SelectedProfile; }
        }

        public List<CheckedListItem<Guid>> Projects
        {
            // A new list is built on each read. Each item is named by its project file's name and
            // shows as checked while Settings.ProjectIds holds its Id.
            get { return ProjectsCollection.Projects.Select(p => new CheckedListItem<Guid>(Settings.ProjectIds, p.Id, Path.GetFileName(p.ProjectPath))).ToList(); }
        }

        public bool IsStopAfterRouting
        {
            get { return Settings.IsStopAfterRouting; }
            set
            {
                Settings.IsStopAfterRouting = value;
                OnPropertyChanged("IsStopAfterRouting");
            }
        }
    }
}
