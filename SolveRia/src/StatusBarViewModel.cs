/*
 * Drives the status bar. The constructor subscribes to MessageHandler so plain messages, popup
 * messages and errors all end up as the Status text, and it records the configuration filename.
 * Each handler also sets MessageLevel, which drives the derived Background colour string. An
 * attached view is told to redraw after each status change.
 */
using CECommonUI;
using System;
using System.Net;
using System.Windows.Media;
using SolveRia;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class StatusBarViewModel : ViewModelBase
    {
        public StatusBarViewModel()
        {

            // These lambdas adapt each MessageHandler signature to one handler; for the popup
            // variants the header is dropped and only the content is shown.
            Action<string> loadDocument = (msg) => {this.HandleMessage(msg);};
            Action<string, string> loadDocument2 = (header, content) => { this.HandleMessage(content); };

            Action<string> loadDocument3 = (msg) => { this.HandleError(msg); };
            Action<string, string> loadDocument4 = (header, content) => { this.HandleError(content); };
            Action<string> loadDocument5 = (msg) => { this.HandleConfigurationFilename(msg); };
            MessageHandler.SendMessage += loadDocument;
            MessageHandler.SendPopupMessage += loadDocument2;
            MessageHandler.SendError += loadDocument3;
            MessageHandler.SendPopupError += loadDocument4;
            // This is an assignment rather than +=, so it replaces any handler already set, while
            // the other four channels are added to.
            MessageHandler.SendConfigurationFilename = loadDocument5;

            // Starts empty rather than null, so Background can call Equals on it safely.
            MessageLevel = "";
        }

        void HandleConfigurationFilename(string msg)
        {
            ConfigurationFile = msg;
        }

        void HandleError(string msg)
        {
            Status = msg;
            MessageLevel = @"Error";
        }

        void HandleWarning(string msg)
        {
            Status = msg;
            MessageLevel = @"Warning";
        }

        void HandleMessage(string msg)
        {
            Status = msg;
            MessageLevel = @"";
        }




        string messageLevel;

        string configurationFile;
        public string ConfigurationFile
        {
            get { return configurationFile; }
            set
            {
                configurationFile = value;
                OnPropertyChanged(@"ConfigurationFile");
            }
        }

        public string ActiveStation
        {

            // Reads the local host name on every get; the setter ignores assigned values.
            get { return System.Net.Dns.GetHostName(); }
            set { }
        }

        string status;
        public string Status
        {

            get { return status; }
            set
            {
                status = value;
                OnPropertyChanged(@"Status");
                // The view is optional; when set, it is told to update after the property
                // notification is raised.
                View?.UpdateStatusBar();
            }
        }

        public string MessageLevel
        {
            get { return messageLevel; }
            set
            {
                messageLevel = value;
                OnPropertyChanged(@"MessageLevel");
                // Background is derived from the level, so it must be re-notified whenever the
                // level changes.
                OnPropertyChanged(@"Background");

            }
        }
        /// <summary>
        /// "Error" gives red, as the string "#FFFF0000". "Warning" and every other level give the
        /// palette accent colour. The setter does nothing.
        /// </summary>
        public string Background
        {
            get
            {
                if (messageLevel.Equals(@"Warning"))
                {
                    return Palette.Instance.SolidColorAccent1.ToString();
                }

                if (messageLevel.Equals(@"Error"))
                {
                    return Colors.Red.ToString();
                }
                return Palette.Instance.SolidColorAccent1.ToString();
            }
            set { }

        }

        public StatusBarView View { get; set; }
    }
}
