using System;
using System.Collections.Generic;
using System.Linq;

namespace CEImport.Settings
{
    /// <summary>
    /// A folder of a mailbox as a mail server lists it, with its sub folders. A '/' inside a
    /// folder's name is written "§§§" in paths, where '/' separates the folders.
    /// </summary>
    [Serializable]
    public class MailFolder
    {
        /// <summary>
        /// The folder new mails arrive in.
        /// </summary>
        public const string DefaultFolder = "Inbox";

        public MailFolder()
        {
        }

        public MailFolder(string name, MailFolder parent)
        {
            Name = name;
            Parent = parent;
            parent?.Children.Add(this);
        }

        public string Name { get; set; }

        /// <summary>
        /// The server's id of the folder, set by the connector that listed it.
        /// </summary>
        public string Id { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public MailFolder Parent { get; set; }

        public List<MailFolder> Children { get; set; } = new List<MailFolder>();

        /// <summary>
        /// The path of this folder from the mailbox's top, e.g. "Inbox/Invoices".
        /// </summary>
        public string FullPath => (Parent == null ? "" : Parent.FullPath + "/") + Name.Replace("/", "§§§");

        /// <summary>
        /// The paths of this folder and of all folders below it.
        /// </summary>
        public List<string> FullPathString()
        {
            return new[] { FullPath }.Concat(Children.SelectMany(p => p.FullPathString())).ToList();
        }
    }
}
