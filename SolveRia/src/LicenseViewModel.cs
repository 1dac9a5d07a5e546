/*
 * Loads an encrypted license file for a settings-tree page, keeps the parsed License in a static
 * cache, and copies its servers, add-ons and server name into the static LicenseSettings. View
 * commands drive four flows: writing an encrypted request file that describes this machine,
 * loading a license file (an add-on license is merged into the activated one), building chart
 * series from the license usage counters, and generating a license report. Most scalar properties
 * read and write straight through to settings.LicenseSettings. Charts depend on load order:
 * LoadLicenseInformation caches the license, RefreshLicenseInfo fills licenseVolumes and the
 * filter lists, and only then can ComposeLicenseStatistics filter and sum them.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEImport;
using CEClassBuilder;
using CEImport.Settings;
using Microsoft.Win32;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using CECommon;

namespace SolveRia
{
    /// <summary>
    /// Tree node for the license page, with the localized license title as its header. It holds
    /// chart filter state and exposes license and report settings for binding.
    /// </summary>
    public class LicenseViewModel : TreeViewHeaderViewModel
    {
        /// <summary>
        /// Shared by every instance; null means no license is loaded. RefreshLicenseFile clears it
        /// before loading, and LoadLicenseInformation parses a file only while it is null. The
        /// "Usage" chart and the license report both read it.
        /// </summary>
        public static License LicenseCached { get; set; }

        /// <summary>
        /// Owner of the LicenseSettings object that most properties here read and write directly,
        /// so edits land in that object rather than in this class.
        /// </summary>
        private CEBaseSettings settings;
        /// <summary>
        /// Reporting date passed to report generation; it starts as the time this view model was
        /// created.
        /// </summary>
        public DateTime LicenseReportDate { get; set; } = DateTime.Now;

        public LicenseViewModel(CEBaseSettings settings, TreeViewItemViewModel parent)
            : base(false, Resources.LicenseView_Title, parent)
        {
            this.settings = settings;
            // Pack URI of the tree icon inside the SolveRia assembly.
            this.Icon = "/SolveRia;component/Images/a.license.png";

            // remaining volumes percentages
            RemainingVolumePercentages = new List<int>() { 1, 2, 5, 10, 20, 30 };

            // remaining volumes one-time
            RemainingVolumesOneTime = new List<int>()
            {
                100,
                200,
                500,
                1000,
                2000,
                5000,
                10000,
                20000,
                50000,
            };

            // Details view that receives the status text of each load and is told to refresh after
            // it. No license is loaded in the constructor, so RefreshLicenseFile must be called
            // before any chart or detail data exists.
            DetailsVm = new LicenseDetailsViewModel(this);

        }

        /// <summary>
        /// Flat list of volume entries, one per usage date per type, rebuilt by RefreshLicenseInfo.
        /// It stays null until a license has been loaded, and ComposeLicenseStatistics filters it
        /// without a null check.
        /// </summary>
        private List<LicenseGraphicVolumeModel> licenseVolumes;
        private List<LicenseGraphicVolumeModel> licenseVolumeDetails;
        /// <summary>
        /// Primary chart series. "Total" fills it with per-period sums of "Mail" entries, "Type"
        /// with per-type sums, and "Usage" with the available volume plus per-type sums.
        /// </summary>
        public List<LicenseGraphicVolumeModel> LicenseVolumeDetails
        {
            get { return licenseVolumeDetails; }
            set
            {
                licenseVolumeDetails = value;
                OnPropertyChanged("LicenseVolumeDetails");
            }
        }

        /// <summary>
        /// Second chart series, written only by the "Total" graphic with per-period sums of every
        /// entry whose type is not "Mail". The other graphics leave it as it was.
        /// </summary>
        private List<LicenseGraphicVolumeModel> licenseVolumeDetails2;
        public List<LicenseGraphicVolumeModel> LicenseVolumeDetails2
        {
            get { return licenseVolumeDetails2; }
            set
            {
                licenseVolumeDetails2 = value;
                OnPropertyChanged("LicenseVolumeDetails2");
            }
        }

        /// <summary>
        /// The type filter is enabled when no graphic is selected or any graphic other than "Usage"
        /// is selected. Nothing in this class raises a change notification for this property.
        /// </summary>
        public bool AllowLicenseType
        {
            get
            {
                return string.IsNullOrEmpty(SelectedLicenseGraphic) || !SelectedLicenseGraphic.Equals("Usage");
            }
        }

        /// <summary>
        /// True once any graphic name is selected.
        /// </summary>
        public bool AllowGraphic
        {
            get
            {
                return !(string.IsNullOrEmpty(SelectedLicenseGraphic));
            }
        }

        /// <summary>
        /// Static key/description pairs for every LicenseGraphs value, read through EnumHelper.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> LicenseGraphics
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<LicenseGraphs>();
            }
        }

        public LicenseDetailsViewModel DetailsVm { get; set; }

        /// <summary>
        /// Type filter options. RefreshLicenseInfo fills it with the same strings it uses as
        /// LicenseType in licenseVolumes, so the exact Equals filter in ComposeLicenseStatistics
        /// matches.
        /// </summary>
        public List<String> LicenseTypesGraphics { get; set; }

        /// <summary>
        /// Visible only when the selection equals "Total" exactly. The comparison is ordinal and
        /// case-sensitive, so "total" collapses the chart.
        /// </summary>
        public System.Windows.Visibility ShowTotalGraphic
        {
            get
            {
                if (string.IsNullOrEmpty(SelectedLicenseGraphic))
                {
                    return System.Windows.Visibility.Collapsed;
                }

                if (!SelectedLicenseGraphic.Equals("Total"))
                {
                    return System.Windows.Visibility.Collapsed;
                }

                return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Same rule as ShowTotalGraphic, for the exact string "Type".
        /// </summary>
        public System.Windows.Visibility ShowTypeGraphic
        {
            get
            {
                if (string.IsNullOrEmpty(SelectedLicenseGraphic))
                {
                    return System.Windows.Visibility.Collapsed;
                }

                if (!SelectedLicenseGraphic.Equals("Type"))
                {
                    return System.Windows.Visibility.Collapsed;
                }

                return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Same rule as ShowTotalGraphic, for the exact string "Usage".
        /// </summary>
        public System.Windows.Visibility ShowUsageGraphic
        {
            get
            {
                if (string.IsNullOrEmpty(SelectedLicenseGraphic))
                {
                    return System.Windows.Visibility.Collapsed;
                }

                if (!SelectedLicenseGraphic.Equals("Usage"))
                {
                    return System.Windows.Visibility.Collapsed;
                }

                return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Lower bound of the period range, inclusive. Periods are compared as strings with
        /// CompareTo, so the range follows date order only when the period strings sort in that
        /// order.
        /// </summary>
        public string SelectedLicenseFromDate { get; set; }

        /// <summary>
        /// Upper bound of the period range, inclusive. If it is null, ComposeLicenseStatistics
        /// excludes every entry, because any string compares greater than null.
        /// </summary>
        public string SelectedLicenseToDate { get; set; }

        /// <summary>
        /// Distinct, sorted periods from the usage counters. Its first and last items become the
        /// default From and To values.
        /// </summary>
        public List<string> LicenseDatesGraphics { get; set; }

        private string selectedLicenseGraphic;
        /// <summary>
        /// Name of the chart to build. ComposeLicenseStatistics handles "Total", "Type" and
        /// "Usage", and any other value builds nothing. The setter raises no notification; the
        /// visibility properties are refreshed at the end of ComposeLicenseStatistics.
        /// </summary>
        public string SelectedLicenseGraphic
        {
            get
            {
                return selectedLicenseGraphic;
            }
            set
            {
                selectedLicenseGraphic = value;
            }
        }

        /// <summary>
        /// Type filter for the charts. Null, empty or "All types" disables type filtering.
        /// </summary>
        public string SelectedLicenseTypeGraphic { get; set; }

        #region Actions

        /// <summary>
        /// Path of the main license file. LoadLicenseInformation sets it when a non-add-on license
        /// loads, and it is the file into which add-on licenses are merged and saved.
        /// </summary>
        public string ActivatedLicenseFile
        {
            get
            {
                return settings.LicenseSettings.ActivatedLicenseFile;
            }
            set
            {
                settings.LicenseSettings.ActivatedLicenseFile = value;
                OnPropertyChanged("ActivatedLicenseFile");
            }
        }

        /// <summary>
        /// Stored in LicenseSettings and raises its own change notification.
        /// </summary>
        public bool SendEmailOnRemainingVolumePercentage
        {
            get
            {
                return settings.LicenseSettings.SendEmailOnRemainingVolumePercentage;
            }
            set
            {
                settings.LicenseSettings.SendEmailOnRemainingVolumePercentage = value;
                OnPropertyChanged("SendEmailOnRemainingVolumePercentage");
            }
        }

        /// <summary>
        /// Fixed to Visible; no setting controls it.
        /// </summary>
        public System.Windows.Visibility SendEmailOnRemainingVolumeVisibility
        {
            get
            {
                return System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Options for the percentage warning threshold, set in the constructor.
        /// </summary>
        public List<int> RemainingVolumePercentages { get; set; }

        /// <summary>
        /// Options for the one-time document and process warning thresholds, set in the
        /// constructor.
        /// </summary>
        public List<int> RemainingVolumesOneTime { get; set; }

        /// <summary>
        /// Writes go directly to LicenseSettings without a change notification.
        /// </summary>
        public int SelectedRemainingVolumePercentage
        {
            get
            {
                return settings.LicenseSettings.WarningRemainingVolumePercentage;
            }
            set
            {
                settings.LicenseSettings.WarningRemainingVolumePercentage = value;
            }
        }

        /// <summary>
        /// Document threshold chosen from RemainingVolumesOneTime, stored directly in
        /// LicenseSettings.
        /// </summary>
        public int SelectedDocRemainingVolumeOneTime
        {
            get
            {
                return settings.LicenseSettings.DocWarningRemainingVolumeOneTime;
            }
            set
            {
                settings.LicenseSettings.DocWarningRemainingVolumeOneTime = value;
            }
        }

        /// <summary>
        /// Process threshold chosen from RemainingVolumesOneTime, stored directly in
        /// LicenseSettings.
        /// </summary>
        public int SelectedProcessRemainingVolumeOneTime
        {
            get
            {
                return settings.LicenseSettings.ProcessWarningRemainingVolumeOneTime;
            }
            set
            {
                settings.LicenseSettings.ProcessWarningRemainingVolumeOneTime = value;
            }
        }

        /// <summary>
        /// Recipients of remaining-volume warnings, stored without notification.
        /// </summary>
        public string OutgoingMailWarningTo
        {
            get
            {
                return settings.LicenseSettings.OutgoingMailWarningTo;
            }
            set
            {
                settings.LicenseSettings.OutgoingMailWarningTo = value;
            }
        }

        /// <summary>
        /// Folder for license report archives. IsLicenseReportArchive is derived from whether it is
        /// empty.
        /// </summary>
        public string LicenseReportArchivePath
        {
            get
            {
                return settings.LicenseSettings.LicenseReportArchivePath;
            }
            set
            {
                settings.LicenseSettings.LicenseReportArchivePath = value;
                OnPropertyChanged("LicenseReportArchivePath");
            }
        }

        /// <summary>
        /// Also re-evaluates GenerateLicenseReportCommand, because IsLicenseReportMail and
        /// therefore the command predicate depend on this value.
        /// </summary>
        public string LicenseReportMailTo
        {
            get
            {
                return settings.LicenseSettings.LicenseReportMailTo;
            }
            set
            {
                settings.LicenseSettings.LicenseReportMailTo = value;
                OnPropertyChanged("LicenseReportMailTo");
                GenerateLicenseReportCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Derived only from whether the archive path is non-empty. Setting true writes placeholder
        /// text so the getter returns true; this replaces any existing path. Setting false clears
        /// the path.
        /// </summary>
        public bool IsLicenseReportArchive
        {
            get
            {
                return !string.IsNullOrEmpty(settings.LicenseSettings.LicenseReportArchivePath);
            }
            set
            {
                if (!value)
                {
                    LicenseReportArchivePath = "";
                }
                else
                {
                    LicenseReportArchivePath = "<Enter archive folder>";
                }

                OnPropertyChanged("IsLicenseReportArchive");
                GenerateLicenseReportCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Works the same way as IsLicenseReportArchive for mail recipients. The command is
        /// re-evaluated through the LicenseReportMailTo setter.
        /// </summary>
        public bool IsLicenseReportMail
        {
            get
            {
                return !string.IsNullOrEmpty(settings.LicenseSettings.LicenseReportMailTo);
            }
            set
            {
                if (!value)
                {
                    LicenseReportMailTo = "";
                }
                else
                {
                    LicenseReportMailTo = "<Enter email recipients>";
                }
                OnPropertyChanged("IsLicenseReportMail");
            }
        }

        /// <summary>
        /// Service chosen in the report settings, stored in LicenseSettings.
        /// </summary>
        public string SelectedLicenseReportService
        {
            get
            {
                return settings.LicenseSettings.LicenseReportService;
            }
            set
            {
                settings.LicenseSettings.LicenseReportService = value;
                OnPropertyChanged("SelectedLicenseReportService");
            }
        }

        /// <summary>
        /// Each read clears and refills the same collection from GetAllServices, which queries
        /// installed Windows services every time. Keeping the same instance lets bindings stay
        /// attached.
        /// </summary>
        public RadObservableCollection<string> LicenseReportServiceList
        {
            get
            {
                if (licenseReportServiceList == null)
                {
                    licenseReportServiceList = new RadObservableCollection<string>();
                }
                licenseReportServiceList.Clear();
                licenseReportServiceList.AddRange(GetAllServices());
                return licenseReportServiceList;
            }
        }

        /// <summary>
        /// Display name; it uses the same resource as the header.
        /// </summary>
        public string Name { get { return Resources.LicenseView_Title; } }

        #region Commands

        private DelegateCommand saveLicenseRequestFileCommand;
        /// <summary>
        /// Created on first access. Its predicate always returns true.
        /// </summary>
        public DelegateCommand SaveLicenseRequestFileCommand
        {
            get
            {
                return saveLicenseRequestFileCommand ?? (saveLicenseRequestFileCommand = new DelegateCommand(p =>
                {
                    SaveLicenseRequestFile();
                },
                p =>
                {
                    return true;
                }));
            }
        }
        private DelegateCommand loadLicenseFileCommand;
        /// <summary>
        /// The predicate checks the backing field, which is already assigned whenever the predicate
        /// runs, so the command is effectively always enabled.
        /// </summary>
        public DelegateCommand LoadLicenseFileCommand
        {
            get
            {
                return loadLicenseFileCommand ?? (loadLicenseFileCommand = new DelegateCommand(p =>
                {
                    LoadLicenseFile();
                },
                p =>
                {
                    return loadLicenseFileCommand != null;
                }));
            }
        }

        private DelegateCommand refreshLicenseFileCommand;
        /// <summary>
        /// Passing null makes RefreshLicenseFile reload ActivatedLicenseFile.
        /// </summary>
        public DelegateCommand RefreshLicenseFileCommand
        {
            get
            {
                return refreshLicenseFileCommand ?? (refreshLicenseFileCommand = new DelegateCommand(p =>
                {
                    RefreshLicenseFile(fileName: null);
                },
                p =>
                {
                    return refreshLicenseFileCommand != null;
                }));
            }
        }
        private DelegateCommand generateLicenseReportCommand;
        /// <summary>
        /// Enabled when an archive path or mail recipients are set. The setters of those properties
        /// call InvalidateCanExecute so the button follows them.
        /// </summary>
        public DelegateCommand GenerateLicenseReportCommand
        {
            get
            {
                return generateLicenseReportCommand ?? (generateLicenseReportCommand = new DelegateCommand(p =>
                {
                    GenerateLicenseReport();
                },
                p =>
                 {
                     return IsLicenseReportArchive || IsLicenseReportMail;
                 }));
            }
        }

        private DelegateCommand getGraphicsCommand;
        /// <summary>
        /// Rebuilds the chart series from the current filter selections.
        /// </summary>
        public DelegateCommand GetGraphicsCommand
        {
            get
            {
                return getGraphicsCommand ?? (getGraphicsCommand = new DelegateCommand(p =>
                {
                    ComposeLicenseStatistics();
                },
                p =>
                {
                    return getGraphicsCommand != null;
                }));
            }
        }

        #endregion

        /// <summary>
        /// Backing collection for LicenseReportServiceList, created on first read.
        /// </summary>
        private RadObservableCollection<string> licenseReportServiceList;

        /// <summary>
        /// Lists the licensed server names, each with the suffix "[0]". It then adds ServerName
        /// plus the text after the last '_' of each installed service whose name extends
        /// "CEImportService". For example, a service named "CEImportService_2" with ServerName
        /// "SRV" adds "SRV[2]". A name without '_' uses the whole name, so "CEImportServiceX" gives
        /// "SRV[CEImportServiceX]".
        /// </summary>
        private List<string> GetAllServices()
        {
            List<string> servicesOnly = new List<string>();

            foreach (LicensedServer server in LicenseSettings.Servers)
            {
                servicesOnly.Add(server.Name + "[0]");
            }

            // Enumerates the Windows services on the local machine.
            ServiceController[] services = ServiceController.GetServices();
            string servicePrefix = "CEImportService";

            foreach (ServiceController service in services)
            {
                // The length check skips the service named exactly "CEImportService"; only
                // suffixed instances are listed.
                if (service.ServiceName.StartsWith(servicePrefix) && service.ServiceName.Length != servicePrefix.Length)
                {
                    string ind = service.ServiceName.Split('_').Last();
                    ind = "[" + ind + "]";
                    // The case-insensitive check stops an instance that is already listed, such as
                    // a licensed server entry, from being added twice.
                    if (!servicesOnly.Any(s => s.Equals(LicenseSettings.ServerName + ind, StringComparison.OrdinalIgnoreCase)) &&
                        !servicesOnly.Contains(LicenseSettings.ServerName + ind))
                    {
                        servicesOnly.Add(LicenseSettings.ServerName + ind);
                    }
                }
            }

            // Default string sort, so the combined list is ordered by name regardless of source.
            servicesOnly.Sort();

            return servicesOnly;
        }

        /// <summary>
        /// Filters licenseVolumes by the From/To range and the type filter, sums the result as the
        /// selected graphic requires, assigns the series, and then raises the visibility
        /// notifications. It requires a prior RefreshLicenseInfo, because licenseVolumes is null
        /// until then.
        /// </summary>
        private void ComposeLicenseStatistics()
        {
            List<LicenseGraphicVolumeModel> statistics = new List<LicenseGraphicVolumeModel>();
            List<LicenseGraphicVolumeModel> statistic2 = new List<LicenseGraphicVolumeModel>();
            List<LicenseGraphicVolumeModel> usedVolume;
            // Without a type filter, both "Documents" and "Processes" entries pass, as long as
            // their period is in range.
            if (String.IsNullOrEmpty(SelectedLicenseTypeGraphic) || SelectedLicenseTypeGraphic.Equals("All types"))
            {
                // Inclusive range: period >= From and not > To.
                usedVolume = licenseVolumes.Where(lv => (lv.Period.CompareTo(SelectedLicenseFromDate) >= 0 && !(lv.Period.CompareTo(SelectedLicenseToDate) > 0))).ToList();
            }
            else
            {
                // Adds an exact type match to the same period range test.
                usedVolume = licenseVolumes.Where(lv => lv.LicenseType.Equals(SelectedLicenseTypeGraphic) && (lv.Period.CompareTo(SelectedLicenseFromDate) >= 0 && !(lv.Period.CompareTo(SelectedLicenseToDate) > 0))).ToList();
            }

            switch (SelectedLicenseGraphic)
            {
                // Sums by period. For example, Documents 10 and Processes 3 in one period both go
                // to statistic2 as a single entry of 13, since neither type is "Mail".
                case "Total":

                    foreach (LicenseGraphicVolumeModel lgv in usedVolume)
                    {
                        if (lgv.LicenseType.Equals("Mail"))
                        {
                            // Linear search for an existing sum with the same period; the first
                            // match is used.
                            LicenseGraphicVolumeModel lgVolumeTotal = statistics.Where(v => (v.Period.Equals(lgv.Period))).FirstOrDefault();
                            if (lgVolumeTotal == null)
                            {
                                // New running sum with an empty type and volume 0. The following
                                // line adds the current entry to it.
                                lgVolumeTotal = new LicenseGraphicVolumeModel("", lgv.Period, 0);
                                statistics.Add(lgVolumeTotal);
                            }
                            lgVolumeTotal.Volume += lgv.Volume;
                        }
                        else
                        {
                            LicenseGraphicVolumeModel lgVolumeTotal = statistic2.Where(v => (v.Period.Equals(lgv.Period))).FirstOrDefault();
                            if (lgVolumeTotal == null)
                            {
                                lgVolumeTotal = new LicenseGraphicVolumeModel("", lgv.Period, 0);
                                statistic2.Add(lgVolumeTotal);
                            }
                            lgVolumeTotal.Volume += lgv.Volume;
                        }
                    }
                    LicenseVolumeDetails = statistics;
                    LicenseVolumeDetails2 = statistic2;
                    break;
                // Sums by type across the whole range and leaves the period empty. For example,
                // Documents 10 and 5 in two periods give one Documents entry of 15.
                case "Type":
                    foreach (LicenseGraphicVolumeModel lgv in usedVolume)
                    {
                        LicenseGraphicVolumeModel lgVolumeType = statistics.Where(v => (v.LicenseType.Equals(lgv.LicenseType))).FirstOrDefault();
                        if (lgVolumeType == null)
                        {
                            lgVolumeType = new LicenseGraphicVolumeModel(lgv.LicenseType, "", 0);
                            statistics.Add(lgVolumeType);
                        }
                        lgVolumeType.Volume += lgv.Volume;
                    }
                    LicenseVolumeDetails = statistics;
                    break;
                // Builds one "Available" entry and then one sum per type. Without a cached license
                // it returns early, and the visibility notifications are not raised.
                case "Usage":
                    if (LicenseCached == null)
                    {
                        return;
                    }
                    // The second argument carries the category label. Available volume is the
                    // yearly document volume plus the one-time document volume. Its empty type
                    // keeps it separate from the per-type sums.
                    statistics.Add(new LicenseGraphicVolumeModel("", "Available", LicenseCached.DocTotalVolumeAvailableYearly + LicenseCached.DocTotalVolumeAvailableOneTime));
                    foreach (LicenseGraphicVolumeModel lgv in usedVolume)
                    {
                        LicenseGraphicVolumeModel lgVolumeType = statistics.Where(v => (v.LicenseType.Equals(lgv.LicenseType))).FirstOrDefault();
                        if (lgVolumeType == null)
                        {
                            // The type name is also passed as the label, so each bar is named
                            // after its type.
                            lgVolumeType = new LicenseGraphicVolumeModel(lgv.LicenseType, lgv.LicenseType, 0);
                            statistics.Add(lgVolumeType);
                        }
                        lgVolumeType.Volume += lgv.Volume;
                    }
                    LicenseVolumeDetails = statistics;
                    break;
                default:
                    break;
            }

            // Raised after the series are assigned, so the view switches to the chart that matches
            // the selected graphic.
            OnPropertyChanged("ShowTotalGraphic");
            OnPropertyChanged("ShowUsageGraphic");
            OnPropertyChanged("ShowTypeGraphic");
        }

        #endregion

        #region License control, load from file, Outdated, expire, AddOn

        /// <summary>
        /// Builds a LicenseRequest for this machine, serializes it to XML, encrypts it with
        /// RSAEncryptor and saves it to a .lir file chosen by the user. When no usable network
        /// interface exists, it returns before the dialog opens.
        /// </summary>
        private void SaveLicenseRequestFile()
        {
            BrowseHandler browseHandler = new BrowseHandler();
            browseHandler.DefaultExtension = "lir";
            browseHandler.DefaultFilter = "License Request Files (.lir)|*.lir";

            XmlSerializer serializer = new XmlSerializer(typeof(LicenseRequest));
            StringWriter xmlContent = new StringWriter();
            LicenseRequest request = GetLicenseRequest();

            if (request == null)
            {
                return;
            }

            serializer.Serialize(xmlContent, request);
            string content = xmlContent.ToString();

            // The default file name combines the host name with the current date.
            browseHandler.DefaultFileName = "LicReq-" + request.ServerHostName +
                "-" + DateTime.Now.ToString("yyyyMdd");

            if (browseHandler.SaveFileDialog())
            {
                // The file contains the encrypted text, not the plain XML.
                File.WriteAllText(browseHandler.SelectedLocation, new RSAEncryptor().Encrypt(content));
            }

            MessageHandler.SendMessage(string.Format(Resources.Message_LicenseRequestCreated, browseHandler.DefaultFileName));
        }

        /// <summary>
        /// Collects the creation time, host name, Windows product name and qualifying network
        /// interfaces. It shows an error and returns null when no interface qualifies, so callers
        /// must check for null.
        /// </summary>
        private LicenseRequest GetLicenseRequest()
        {
            string osname = "";
            // OpenSubKey returns null when the key is missing, and osname then stays empty. If the
            // value is missing or not a string, the as cast gives null.
            RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion");
            if (regkey != null)
            {
                osname = regkey.GetValue("ProductName") as string;
                regkey.Close();
            }
            LicenseRequest request = new LicenseRequest();
            request.CreationDate = DateTime.Now;
            request.ServerHostName = Dns.GetHostName();
            request.WindowsName = osname;
            request.NetworkInterfaces = GetNetworkInterfaces();

            // A request needs at least one network interface, so an empty list aborts it.
            if (!request.NetworkInterfaces.Any())
            {
                MessageHandler.SendPopupError(Resources.Message_LicenseRequest_Title, Resources.Message_Error_LicenseRequestCreate);
                return null;
            }

            return request;
        }

        /// <summary>
        /// Keeps interfaces that are neither loopback nor tunnel and pass a name test. Because
        /// &amp;&amp; binds tighter than ||, the name test passes when neither the name nor the
        /// description contains "vmware" or "virtual" (case-insensitive), or when the name contains
        /// "local area connection". For example, "Local Area Connection 2" with a description
        /// containing "virtual" is kept.
        /// </summary>
        private List<LicenseNetworkInterface> GetNetworkInterfaces()
        {
            List<LicenseNetworkInterface> result = new List<LicenseNetworkInterface>();

            foreach (NetworkInterface add in NetworkInterface
                .GetAllNetworkInterfaces().Where(
                 p => p.NetworkInterfaceType != NetworkInterfaceType.Loopback
                   && p.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                   && (!p.Name.ToLower().Contains("vmware")
                    && !p.Name.ToLower().Contains("virtual")
                    && !p.Description.ToLower().Contains("vmware")
                    && !p.Description.ToLower().Contains("virtual")
                    || p.Name.ToLower().Contains("local area connection"))))
            {
                LicenseNetworkInterface lNetIn = new LicenseNetworkInterface();
                lNetIn.Name = add.Name;
                lNetIn.MacAddress = add.GetPhysicalAddress().ToString();
                lNetIn.Description = add.Description;
                // When an interface has several addresses of one family, the last one wins.
                foreach (UnicastIPAddressInformation address in add.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        lNetIn.IpV4Address = address.Address.ToString();
                    }
                    if (address.Address.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        lNetIn.IpV6Address = address.Address.ToString();
                    }
                }

                // An interface is kept only with a non-empty MAC string and at least one IPv4 or
                // IPv6 address.
                if (!string.IsNullOrEmpty(lNetIn.MacAddress) && (!string.IsNullOrEmpty(lNetIn.IpV4Address) || !string.IsNullOrEmpty(lNetIn.IpV6Address)))
                {
                    result.Add(lNetIn);
                }
            }

            return result;
        }

        /// <summary>
        /// The following method opens a dialog box, in order the user to be able to select the license file.
        /// If a license file is selected, the load is done, as well as the validation.
        /// </summary>
        private void LoadLicenseFile()
        {
            BrowseHandler browseHandler = new BrowseHandler();
            browseHandler.DefaultExtension = ".lic";
            browseHandler.DefaultFilter = "License files (.lic)|*.lic";

            // The dialog opens in the folder of the current license when that folder exists.
            // Cancelling the dialog leaves everything unchanged.
            if (!string.IsNullOrWhiteSpace(ActivatedLicenseFile) && Directory.Exists(Path.GetDirectoryName(ActivatedLicenseFile)))
            {
                browseHandler.InitialDirectory = Path.GetDirectoryName(ActivatedLicenseFile);
            }

            if (browseHandler.OpenFileDialog())
            {
                RefreshLicenseFile(browseHandler.SelectedLocation);
            }
        }

        /// <summary>
        /// The following method is trying to load the license file.
        /// </summary>
        public void RefreshLicenseFile(string fileName, bool loadAbbyy = true)
        {
            // Clearing the cache is needed because LoadLicenseInformation parses only while
            // LicenseCached is null. Without this line, a reload would keep the old license.
            LicenseCached = null;

            // A null or empty name reloads the activated license file.
            if (string.IsNullOrEmpty(fileName))
            {
                DetailsVm.ActivatedLicenseFileStatus = LoadLicenseInformation(ActivatedLicenseFile, loadAbbyy);
            }
            else
            {
                DetailsVm.ActivatedLicenseFileStatus = LoadLicenseInformation(fileName, loadAbbyy);
            }

            // Runs after the status text is set, so the details view refreshes with the new
            // result.
            DetailsVm.OnPropertyChangedRefresh(loadAbbyy);
        }

        /// <summary>
        /// Returns a status message: no license found when the file is missing, and valid when a
        /// license is already cached, without reading the file. Otherwise it decrypts and
        /// deserializes the file. An add-on is merged into the activated license and saved. A main
        /// license becomes ActivatedLicenseFile, is cached, and is copied into the static
        /// LicenseSettings.
        /// </summary>
        private string LoadLicenseInformation(string licenseFilePath, bool loadAbbyy)
        {
            // Set once the file is known to be an add-on. The catch block uses it to decide
            // whether to return the error text.
            bool isAddOn = false;
            if (File.Exists(licenseFilePath))
            {
                try
                {
                    if (LicenseCached == null)
                    {
                        // A sibling ".lck" file marks the license as busy. The exception message
                        // ".lck" is matched in the catch block and turned into a "locked" message.
                        if (File.Exists(licenseFilePath + ".lck"))
                        {
                            throw new Exception(".lck");
                        }
                        RSAEncryptor crypt = new RSAEncryptor();
                        string xmlContent = "";
                        try
                        {
                            // Reads the file through LicenseSettings' exclusive reader, then
                            // decrypts it with RSAEncryptor.
                            xmlContent = crypt.Decrypt(LicenseSettings.ReadLicenseFileExclusive(licenseFilePath));
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        XmlSerializer serializer = new XmlSerializer(typeof(License));
                        License license = null;

                        using (StringReader textReader = new StringReader(xmlContent))
                        {
                            license = (License)serializer.Deserialize(textReader);
                        }

                        License newLicenseCached;
                        //check if add on license
                        if (license.IsAddonLicense)
                        {
                            isAddOn = true;
                            // An add-on cannot stand alone; it needs an existing activated license
                            // to merge into.
                            if (string.IsNullOrEmpty(ActivatedLicenseFile) || !File.Exists(ActivatedLicenseFile))
                            {
                                MessageHandler.SendPopupError(Resources.Message_LicenseAddOn_Title, Resources.Message_Error_AddonLicense);
                                return Resources.Message_LicenseInvalid;
                            }

                            string data = crypt.Decrypt(LicenseSettings.ReadLicenseFileExclusive(ActivatedLicenseFile));
                            License tmp_license = null;
                            using (TextReader textReader = new StringReader(data))
                            {
                                tmp_license = (License)serializer.Deserialize(textReader);
                            }

                            // Merges the add-on into the main license. The merged result is
                            // serialized, encrypted and written back over the activated file.
                            tmp_license.MergeLicenseFile(license);

                            serializer = new XmlSerializer(typeof(License));
                            using (StringWriter sw = new StringWriter())
                            {
                                serializer.Serialize(sw, tmp_license);
                                string originalContent = sw.ToString();
                                LicenseSettings.WriteLicenseFileExclusive(ActivatedLicenseFile, new RSAEncryptor().Encrypt(originalContent));
                            }
                            MessageHandler.SendPopupMessage(Resources.Message_AddonLicenseAdded_Title,
                                string.Format(Resources.Message_AddonLicenseAdded, Path.GetFileName(licenseFilePath)));
                            // Clears both caches so that the recursive reload below re-reads the
                            // merged file. The nested call sets the details status, which the
                            // outer RefreshLicenseFile then replaces with the valid message
                            // returned here.
                            LicenseCached = null;
                            LicenseSettings.Servers = null;
                            RefreshLicenseFile(fileName: null, loadAbbyy);
                            return Resources.Message_LicenseValid;
                        }
                        else
                        {
                            // The case-insensitive comparison avoids raising a change notification
                            // when the same path is loaded again.
                            if (string.IsNullOrEmpty(ActivatedLicenseFile) || !ActivatedLicenseFile.Equals(licenseFilePath, StringComparison.OrdinalIgnoreCase))
                            {
                                ActivatedLicenseFile = licenseFilePath;
                            }
                            newLicenseCached = license;
                        }

                        if (newLicenseCached.ValidateDesigner(showErrors: false) == false)
                        {
                            RefreshLicenseInfo(newLicenseCached, loadAbbyy);
                        }

                        // Cached before LicenseSettings is filled, because the following lines
                        // read from LicenseCached.
                        LicenseCached = newLicenseCached;

                        // These static values feed GetAllServices and other code that reads
                        // LicenseSettings: servers, server names, add-ons and the current server
                        // name.
                        LicenseSettings.Servers = LicenseCached.Servers;

                        LicenseSettings.StoredServerList = LicenseCached.Servers.Select(p => p.Name).ToList();
                        LicenseSettings.StaticAddons = LicenseCached.Addons;
                        LicenseSettings.ServerName = LicenseCached.CurrentServerName;
                        // Rebuilds chart data and the filter lists from the loaded license.
                        RefreshLicenseInfo(newLicenseCached, loadAbbyy);
                    }
                }
                catch (Exception ex)
                {
                    string msg = "";
                    // Any error whose message contains "(1, 1)", such as an XmlSerializer failure
                    // at the first character, is reported as an outdated license. It returns a
                    // fixed English text instead of a resource string.
                    if (ex.Message.Contains("(1, 1)", StringComparison.OrdinalIgnoreCase))
                    {
                        MessageHandler.SendPopupError(Resources.Message_LicenseOutdated, Resources.Message_LicenseOutdated_ContactReseller);
                        return "Outdated license";
                    }
                    msg = ex.Message;
                    // Replaces the marker message from the lock check with readable text.
                    if (ex.Message.Contains(".lck", StringComparison.OrdinalIgnoreCase))
                    {
                        msg = "The license file was locked. Please try again!";
                    }

                    MessageHandler.SendError(string.Format(Resources.Message_Error_StationInvalid, msg));
                    if (!isAddOn)
                    {
                        return string.Format(Resources.Message_Error_StationInvalid, msg);
                    }
                }
            }
            else
            {
                return Resources.Message_Error_NoLicenseFound;
            }

            return Resources.Message_LicenseValid;
        }

        /// <summary>
        /// Rebuilds the chart source. For each usage counter it adds a "Documents" entry (one-time
        /// plus yearly documents, for example 4 + 6 = 10) and a "Processes" entry built the same
        /// way. It then collects the distinct, sorted dates and sets default filters. None of the
        /// filter properties raise change notifications here.
        /// </summary>
        private void RefreshLicenseInfo(License license, bool loadAbbyy)
        {
            LicenseSettings.Servers = license.Servers;
            DetailsVm.OnPropertyChangedRefresh(loadAbbyy);

            licenseVolumes = new List<LicenseGraphicVolumeModel>();
            LicenseTypesGraphics = new List<string>();
            LicenseDatesGraphics = new List<string>();

            // With no counters, the lists stay empty and From/To keep their previous values.
            if (license.CountersImport.Any())
            {
                LicenseTypesGraphics.Add("Documents");
                foreach (Usage u in license.CountersImport)
                {
                    licenseVolumes.Add(new LicenseGraphicVolumeModel("Documents", u.Date, u.DocCountOneTime + u.DocCountYearlyStats));
                }
                LicenseDatesGraphics.AddRange(license.CountersImport.Select(c => c.Date).ToList());

                LicenseTypesGraphics.Add("Processes");
                foreach (Usage u in license.CountersImport)
                {
                    licenseVolumes.Add(new LicenseGraphicVolumeModel("Processes", u.Date, u.ProcessCountOneTime + u.ProcessCountYearlyStats));
                }
                // The same dates are added twice here, so Distinct below removes the duplicates.
                LicenseDatesGraphics.AddRange(license.CountersImport.Select(c => c.Date).ToList());
            }

            LicenseDatesGraphics = LicenseDatesGraphics.Distinct().ToList();
            // Default string sort, so the order matches date order only when the date strings sort
            // that way.
            LicenseDatesGraphics.Sort();

            // With dates present, the default range covers every date.
            if (LicenseDatesGraphics.Count > 0)
            {
                SelectedLicenseFromDate = LicenseDatesGraphics[0];
                SelectedLicenseToDate = LicenseDatesGraphics[LicenseDatesGraphics.Count - 1];
            }

            // Defaults to the per-period total chart, filtered to documents.
            SelectedLicenseGraphic = "Total";
            SelectedLicenseTypeGraphic = "Documents";
        }

        /// <summary>
        /// Lets other code force the next load to re-read the license file.
        /// </summary>
        public static void ResetLicenseCached()
        {
            LicenseCached = null;
        }

        #endregion

        #region License Report

        /// <summary>
        /// Validates the license settings with Validate(null); any result counts as an error.
        /// Without errors, it generates the report through Importer, using the report date and the
        /// cached license, which may be null. Errors are joined one per line into a popup, and
        /// exceptions are caught and shown as a popup.
        /// </summary>
        public void GenerateLicenseReport()
        {
            try
            {
                List<ValidateResult> results = settings.LicenseSettings.Validate(null);
                if (!results.Any())
                {
                    Importer importer = new Importer(null, true);
                    // A new Progress and a default CancellationToken are passed, so nothing
                    // observes progress and the generation cannot be cancelled.
                    ReportDataHandler dataHandlerBase = new ReportDataHandler(null, new Progress<ProgressMessage>(), new CancellationToken());
                    importer.GenerateLicenseReport(dataHandlerBase, settingsExist: true, settings, LicenseReportDate, LicenseCached);
                    MessageHandler.SendPopupMessage("License report", "License report successfully generated");
                }
                else
                {
                    StringBuilder builder = new StringBuilder();
                    foreach (string errString in results.Select(p => p.ErrString))
                    {
                        builder.AppendLine(errString);
                    }

                    MessageHandler.SendPopupError("Error generating license report", builder.ToString());
                }
            }
            catch (Exception exc)
            {
                MessageHandler.SendPopupError("Error generating license report", exc.Message);
            }
        }
        #endregion

    }
}
