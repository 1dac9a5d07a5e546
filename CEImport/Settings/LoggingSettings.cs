using System;
using System.IO;
using System.Xml;
using CECommon;
using CECommon.Structures;

namespace CEImport.Settings
{
    /// <summary>
    /// Where and what a service logs. Members come with the parts that use them.
    /// </summary>
    public class LoggingSettings
    {
        /// <summary>
        /// When old log files are removed.
        /// </summary>
        public enum LogRemovalTypes
        {
            None,
            Daily,
            Weekly,
            Monthly
        }

        public bool Enabled { get; set; }

        public string LogFolder { get; set; }

        /// <summary>
        /// Debug messages are logged only when this is Debug.
        /// </summary>
        public ProgressTypes ProgressType { get; set; } = ProgressTypes.Normal;

        /// <summary>
        /// Full name of the file the running service writes its log to.
        /// </summary>
        public string CurrentLogFileName { get; set; }

        public LogRemovalTypes LogRemovalType { get; set; }

        /// <summary>
        /// Whether a structure log (*.obl) is written, and the folder it goes to.
        /// </summary>
        public bool StructureLogEnabled { get; set; }

        public string StructureLogFolder { get; set; }

        /// <summary>
        /// Whether sender, subject and attachments of imported mails are stored with the log.
        /// </summary>
        public bool IsStoreInfoFrom { get; set; }

        public bool IsStoreInfoSubject { get; set; }

        public bool IsStoreInfoAttachments { get; set; }

        /// <summary>
        /// Today's log file of this service, where the designer's log view reads it:
        /// LogFolder\server\yyyyMM\svc_index_server_yyyyMMdd.txt. The index is the process's first
        /// argument (the service index), "0" without one. With logging enabled, the month folder is
        /// created if it can be.
        /// </summary>
        public string GetLogFileName()
        {
            string[] args = Environment.GetCommandLineArgs();
            string index = args.Length > 1 ? args[1] : "0";
            string logPath = Path.Combine(LogFolder ?? "", LicenseSettings.ServerName, DateTime.Now.ToString("yyyyMM"));
            try
            {
                if (Enabled)
                    Directory.CreateDirectory(logPath);
            }
            catch (Exception)
            {
            }
            return Path.Combine(logPath, "svc_" + index + "_" + LicenseSettings.ServerName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
        }

        public void LoadFromXml(XmlNode xnMain, bool optional)
        {
            Enabled = bool.Parse(SettingsLoader.LoadString(xnMain, "Enabled", optional) ?? "false");
            LogFolder = SettingsLoader.LoadString(xnMain, "LogFolder", optional);
            ProgressType = Enum.Parse<ProgressTypes>(SettingsLoader.LoadString(xnMain, "ProgressType", optional) ?? "Normal");
            LogRemovalType = Enum.Parse<LogRemovalTypes>(SettingsLoader.LoadString(xnMain, "LogRemovalType", true) ?? "None");
            StructureLogEnabled = bool.Parse(SettingsLoader.LoadString(xnMain, "StructureLogEnabled", true) ?? "false");
            StructureLogFolder = SettingsLoader.LoadString(xnMain, "StructureLogFolder", true);
            IsStoreInfoFrom = bool.Parse(SettingsLoader.LoadString(xnMain, "IsStoreInfoFrom", true) ?? "false");
            IsStoreInfoSubject = bool.Parse(SettingsLoader.LoadString(xnMain, "IsStoreInfoSubject", true) ?? "false");
            IsStoreInfoAttachments = bool.Parse(SettingsLoader.LoadString(xnMain, "IsStoreInfoAttachments", true) ?? "false");
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("LoggingSettings");
            SettingsLoader.SaveString(element, "Enabled", Enabled.ToString());
            SettingsLoader.SaveString(element, "LogFolder", LogFolder);
            SettingsLoader.SaveString(element, "ProgressType", ProgressType.ToString());
            SettingsLoader.SaveString(element, "LogRemovalType", LogRemovalType.ToString());
            SettingsLoader.SaveString(element, "StructureLogEnabled", StructureLogEnabled.ToString());
            SettingsLoader.SaveString(element, "StructureLogFolder", StructureLogFolder);
            SettingsLoader.SaveString(element, "IsStoreInfoFrom", IsStoreInfoFrom.ToString());
            SettingsLoader.SaveString(element, "IsStoreInfoSubject", IsStoreInfoSubject.ToString());
            SettingsLoader.SaveString(element, "IsStoreInfoAttachments", IsStoreInfoAttachments.ToString());
            return element;
        }
    }
}
