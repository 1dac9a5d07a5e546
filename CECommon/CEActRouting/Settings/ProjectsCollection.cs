using System;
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
    }
}
