/*
 * Shows the log of one service instance on one server by deriving a dated log file path from the
 * folder, server and service names. Turning EnableLogList on starts a one-second dispatcher timer
 * that re-reads the file's tail whenever its last write time changes. The lines land in TextLines
 * for the list view, TextLog joins them for the text view, and the two Visibility properties
 * choose which view shows. TextLinesFilled lets the owner react after each reload, and
 * UnsubscribeEvents detaches those handlers and stops the timer when the owner drops the viewer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CECommonUI;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class LoggingServerViewModel : ViewModelBase
    {
        #region Fields
        private string serverName;
        private string serviceName;
        private bool enableLogList;
        private RadObservableCollection<string> textLines;
        private string currentLogFileName;
        /// <summary>
        /// Starts at construction time, so the first tick reads the file unless its last write time
        /// equals that moment; afterwards it holds the write time of the last load.
        /// </summary>
        private DateTime LastModified = DateTime.Now;
        /// <summary>
        /// Exists only while the live list is enabled: EnableLogList creates it and sets it back to
        /// null when the list is turned off.
        /// </summary>
        private DispatcherTimer timer;
        private string logFolder;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// ServerName and ServiceName must be set before LogFolder, because the LogFolder setter
        /// reads both to build the file path.
        /// </summary>
        public LoggingServerViewModel(string logFolder, string serverName, string serviceName)
        {
            this.ServerName = serverName;
            this.ServiceName = serviceName;
            this.LogFolder = logFolder;
        }
        #endregion Constructor

        #region Properties
        public string LogFolder
        {
            get
            {
                return logFolder;
            }
            // Builds the folder path folder\server\yyyyMM and the file name
            // svc_<id>_<server>_<yyyyMMdd>.txt for the current day. The id is the second
            // underscore-separated part of the service name, or 0 when there is no underscore, so
            // service CEImport_2 on server SRV1 gives svc_2_SRV1_<day>.txt. Unlike the other
            // setters, it raises no property change.
            set 
            {
                this.logFolder = value;
                //Check log for date in path/current log
                string logPath = Path.Combine(logFolder, serverName, DateTime.Now.ToString("yyyyMM"));
                // A failure to create the directory is ignored; the path is still computed, and
                // the viewer then finds no file.
                try
                {
                    if(!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }
                }
                catch(Exception)
                {

                }
                string processId = serviceName.Contains("_") ? ServiceName.Split('_')[1] : "0";
                currentLogFileName = Path.Combine(logPath, "svc_" + processId + "_" + serverName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            }
        }
        public string ServiceName 
        { 
            get
            {
                return this.serviceName;
            }
            set 
            {
                this.serviceName = value;
                this.OnPropertyChanged("ServiceName");
            }
        }
        public string ServerName 
        { 
            get
            {
                return this.serverName;
            }
            set 
            {
                this.serverName = value;
                this.OnPropertyChanged("ServerName");
            }
        }
        /// <summary>
        /// Takes the text after the last underscore of the service name. Up to two characters, that
        /// text is shown in brackets; longer text becomes [1]. So CEImport_2 on SRV1 gives SRV1[2],
        /// and a longer name without an underscore gives SRV1[1].
        /// </summary>
        public string ServerHeader
        {
            get
            {
                string header = serviceName.Split('_').Last();
                if(header.Length >2 )
                    header = "[1]";
                else
                    header = "[" + header + "]";
                return this.serverName + header;
            }
        }
        /// <summary>
        /// Created on first read and reused afterwards, so each reload clears and refills the same
        /// collection the view is bound to.
        /// </summary>
        public RadObservableCollection<string> TextLines
        {
            get
            {
                if (textLines == null)
                {
                    textLines = new RadObservableCollection<string>();
                }

                return textLines;
            }
        }
        /// <summary>
        /// Joins the loaded lines with the platform newline for the text view; EnableLogList
        /// notifies it when the list is turned off.
        /// </summary>
        public string TextLog
        {
            get
            {
                return string.Join(Environment.NewLine, textLines);
            }
            set
            {
            }
        }
        /// <summary>
        /// Index of the last loaded line, or -1 when nothing is loaded.
        /// </summary>
        public long TextLinesSelectedIndex
        {
            get { return TextLines.Count - 1; }
        }
        /// <summary>
        /// ListViewVisible and TextViewVisible are opposites: the list shows only while
        /// EnableLogList is true, and the text view shows otherwise.
        /// </summary>
        public Visibility ListViewVisible
        {
            get
            {
                if (!this.EnableLogList)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }
        public Visibility TextViewVisible
        {
            get
            {
                if (!this.EnableLogList)
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;
            }
        }
        public bool EnableLogList
        {
            get { return enableLogList; }
            // Turning on raises TextLinesFilled first. Then, only if the current log file exists,
            // it creates a one-second timer, stores true and starts the timer; with no file the
            // stored value stays false. Turning off stores false, refreshes TextLog, and stops and
            // drops the timer. The three notifications at the end run in every case, so a bound
            // toggle shows the stored value even when enabling did nothing.
            set
            {
                if (value)
                {
                    try
                    {
                        this.TextLinesFilled?.Invoke();
                        if (File.Exists(currentLogFileName))
                        {
                            timer = new System.Windows.Threading.DispatcherTimer();
                            timer.Interval = new System.TimeSpan(0, 0, 0, 0, 1000);
                            timer.Tick += new System.EventHandler(Timer_Tick);
                            this.OnPropertyChanged("TextLines");
                            
                            this.enableLogList = value;
                            timer.Start();
                        }
                    }
                    catch (Exception exc)
                    {
                        // An exception while enabling is reported through the message handler with
                        // the resource text and is not rethrown.
                        CECommonUI.MessageHandler.SendError(String.Format(Properties.Resources.Message_LoggingNotEnabled, exc.Message));
                    }
                }
                else
                {
                    this.enableLogList = value;
                    this.OnPropertyChanged("TextLog");
                    if (timer != null)
                    {
                        timer.Stop();
                        // A new delegate for the same method and instance compares equal, so this
                        // removes the handler that was attached when the timer was created.
                        timer.Tick -= new System.EventHandler(Timer_Tick);
                        timer = null;
                    }
                }
                this.OnPropertyChanged("EnableLogList");
                this.OnPropertyChanged("TextViewVisible");
                this.OnPropertyChanged("ListViewVisible");
            }
        }
        /// <summary>
        /// True when the file at the current path exists; that path comes from the LogFolder
        /// assignment or from the latest tick.
        /// </summary>
        public bool EnabledLogList
        {
            get
            {
                return File.Exists(currentLogFileName);
            }
        }
        #endregion Properties
        #region Timer
        /// <summary>
        /// Stops the timer while working so a slow read cannot overlap the next tick, and restarts
        /// it only if the list is still enabled afterwards.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (timer != null)
            {
                timer.Stop();
                try
                {
                    //Check log for date in path/current log
                    string processId = serviceName.Contains("_") ? ServiceName.Split('_')[1] : "0";
                    // Recomputing the path on every tick lets the viewer follow the switch to a
                    // new daily file and a new monthly folder.
                    string logPath = Path.Combine(logFolder, serverName, DateTime.Now.ToString("yyyyMM"));
                    currentLogFileName = Path.Combine(logPath, "svc_" + processId + "_" + serverName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");

                    //Check date modified for reading file again
                    if (File.Exists(currentLogFileName))
                    {
                        var logModified = new FileInfo(currentLogFileName).LastWriteTime;
                        // Reloads only when the write time differs from the last load, so an
                        // unchanged file costs one metadata read per tick.
                        if (this.LastModified != logModified)
                        {
                            this.LastModified = logModified;
                            ReadAllLinesNonExclusive(currentLogFileName);
                            this.OnPropertyChanged("TextLines");
                            // Owner handlers run only after the collection has been refilled.
                            this.OnTextLinesFilled();
                        }
                    }
                }
                catch (Exception exc)
                {
                    // An error on a tick is reported, and the timer is still restarted below while
                    // the list stays enabled.
                    CECommonUI.MessageHandler.SendError(exc.Message);
                }


                if (this.EnableLogList)
                {
                    timer.Start();
                }
            }
        }
        #endregion
        /// <summary>
        /// Opens the file with FileShare.ReadWrite so it can be read while another process is still
        /// writing it, and seeks to at most 60000 bytes before the end, so the first line read may
        /// begin mid-line. Notifications are suspended while the collection is cleared and
        /// refilled, then resumed and followed by one property change. An empty file seeks to 0 and
        /// yields no lines, so the percentage division never runs with a zero length.
        /// </summary>
        public void ReadAllLinesNonExclusive(string logFilePath)
        {
            this.TextLines.SuspendNotifications();
            this.TextLines.Clear();
            using (var fileStream = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var streamReader = new StreamReader(fileStream))
            {
                //Read at most 60000 chars
                streamReader.BaseStream.Seek(streamReader.BaseStream.Length - Math.Min(streamReader.BaseStream.Length, 60000), SeekOrigin.Begin);
                long percentage = 0;
                long oldPercentage = 0;
                string line; 
                while ((line = streamReader.ReadLine()) != null)  
                {
                    this.TextLines.Add(line);
                    // The share of the file still unread, measured by stream position. Because the
                    // reader buffers, the position runs ahead of the returned lines: with length
                    // 200000 and position 144096 the result is 100 - 72 = 28. Each new value is
                    // written to the console once.
                    percentage = 100 - (streamReader.BaseStream.Position * 100 / streamReader.BaseStream.Length);
                    if (oldPercentage != percentage)
                    {
                        oldPercentage = percentage;
                        Console.Write("{0} ", percentage);
                    }
                }
            }
            this.TextLines.ResumeNotifications();
            this.OnPropertyChanged("TextLines");

        }
        protected internal void OnTextLinesFilled()
        {
            if (this.TextLinesFilled != null)
            {
                this.TextLinesFilled();
            }
        }
        public event TextLinesFilledHandler TextLinesFilled;
        /// <summary>
        /// Removes each handler in the invocation list one by one, then stops the timer without
        /// clearing the field. The stop is wrapped so that any exception from it stays here.
        /// </summary>
        internal void UnsubscribeEvents()
        {
            if (this.TextLinesFilled != null)
            {
                foreach (var del in this.TextLinesFilled.GetInvocationList())
                {
                    this.TextLinesFilled -= (TextLinesFilledHandler)del;
                }
            }
            try
            {
                if (this.timer != null)
                {
                    this.timer.Stop();
                }
            }
            catch (Exception) { }
        }
    }
}
