using System;

namespace CEActRouting.Settings
{
    /// <summary>
    /// A project: the folder its relative paths start from.
    /// </summary>
    public class Project
    {
        public Guid Id { get; set; }

        public string ProjectPath { get; set; }
    }
}
