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
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("LoggingSettings");
            foreach (var (name, value) in new[] { ("Enabled", Enabled.ToString()), ("LogFolder", LogFolder), ("ProgressType", ProgressType.ToString()) })
            {
                XmlElement e = xml.CreateElement(name);
                e.InnerText = value;
                element.AppendChild(e);
            }
            return element;
        }
    }
}
