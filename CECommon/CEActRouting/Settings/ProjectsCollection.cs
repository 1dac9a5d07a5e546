using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CEActRouting.Settings
{
    /// <summary>
    /// The projects of the loaded configuration.
    /// </summary>
    public static class ProjectsCollection
    {
        public static List<Project> Projects { get; set; } = new List<Project>();

        /// <summary>
        /// A path relative to the project's folder becomes a full path; a rooted path, an empty
        /// one or one of an unknown project is returned as it is.
        /// </summary>
        public static string ParseRelativePath(string path, Guid projectId)
        {
            Project project = Projects.FirstOrDefault(p => p.Id.Equals(projectId));
            if (string.IsNullOrWhiteSpace(path) || Path.IsPathRooted(path) || string.IsNullOrWhiteSpace(project?.ProjectPath))
                return path;
            return Path.GetFullPath(Path.Combine(project.ProjectPath, path));
        }

        /// <summary>
        /// A copy of the project with that id, which an edit dialog changes without touching the
        /// project itself.
        /// </summary>
        public static Project LoadSettingsCopy(Guid id, List<Project> items)
        {
            return CECommon.ObjectCopier.Clone(items.FirstOrDefault(p => p.Id.Equals(id)));
        }

        /// <summary>
        /// Puts an edited project in the place of the one with its id; saved as a new project, it
        /// gets a new id and is added.
        /// </summary>
        public static Guid SaveSettings(CECommon.Interfaces.ISettingsObject settings, bool saveAs, IList items)
        {
            Project project = (Project)settings;
            if (saveAs)
            {
                project.Id = Guid.NewGuid();
                items.Add(project);
                return project.Id;
            }
            List<Project> projects = items.Cast<Project>().ToList();
            int index = projects.FindIndex(p => p.Id.Equals(project.Id));
            if (index < 0)
                items.Add(project);
            else
                items[index] = project;
            return project.Id;
        }
    }
}
