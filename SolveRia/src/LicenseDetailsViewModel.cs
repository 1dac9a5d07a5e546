/*
 * Shows license data from LicenseViewModel.LicenseCached as read-only strings and numbers for
 * binding, and falls back to "", "-", 0 or Collapsed when no license is cached. The getters
 * compute their values on every read and store nothing, so bindings only update after
 * OnPropertyChangedRefresh raises change notifications for them. Totals are formatted with German
 * digit grouping, and an unlimited volume is shown as "Unlimited". When asked, the refresh also
 * reads the Abbyy engine license for the main key and, if it differs, for the designer key, and
 * stores the results in plain auto-properties. Both the refresh and the two Abbyy GUID getters
 * switch the static AbbyyEngine's active license as they go.
 */
using CEActRecognition.Engines;
using CECommon;
using CEImport;
using FREngine;
using CECommonUI;
using System;
using Telerik.Windows.Data;
using Ceco = CECommon;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace SolveRia
{
    public class LicenseDetailsViewModel : TreeViewHeaderViewModel
    {
        public LicenseDetailsViewModel(TreeViewItemViewModel parent) : base(false, "License", parent) { }

        /// <summary>
        /// Starts empty and changes only through the ActivatedLicenseFileStatus setter.
        /// </summary>
        private string activatedLicenseFileStatus = "";

        /// <summary>
        /// Read from the cached license on every get, so a new cached license shows only after
        /// OnPropertyChangedRefresh.
        /// </summary>
        public string EndUserName
        {
            get
            {
                if (LicenseViewModel.LicenseCached == null)
                {
                    return "";
                }
                else
                {
                    return LicenseViewModel.LicenseCached.EndUserName;
                }
            }
        }

        public string ResellerName
        {
            get
            {
                if (LicenseViewModel.LicenseCached == null)
                {
                    return "";
                }
                else
                {
                    return LicenseViewModel.LicenseCached.ResellerName;
                }
            }
        }

        // Id

        public string LicenseGUID
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    // Guid.ToString with no format gives the hyphenated 8-4-4-4-12 form.
                    return LicenseViewModel.LicenseCached.Id.ToString();
                }
                else
                {
                    return "";
                }

            }
        }

        // Abbyy

        public string LicenseAbbyyGUID
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    // Sets the engine license on every read and leaves the engine on the main key.
                    // If the designer getter runs afterwards, the engine stays on the designer
                    // key.
                    AbbyyEngine.SetLicense(CECommon.Global.AbbyyLicenseKey);
                    // The null-conditional chain returns "" when the loader, the engine or its
                    // current license is missing.
                    return AbbyyEngine.EngineLoader?.Engine?.CurrentLicense?.SerialNumber ?? "";
                }

                return "";
            }

        }

        public string LicenseAbbyyDesignerGUID
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    // Switches the shared engine to the designer key, which also changes what the
                    // main getter and later engine use see.
                    AbbyyEngine.SetLicense(CECommon.Global.AbbyyLicenseKeyDesigner);
                    return AbbyyEngine.EngineLoader?.Engine?.CurrentLicense?.SerialNumber ?? "";
                }

                return "";
            }

        }

        /// <summary>
        /// Created once and reused, so a bound control keeps the same collection instance across
        /// refreshes.
        /// </summary>
        RadObservableCollection<string> addonsCollection;

        public RadObservableCollection<string> AddonsCollection
        {
            get
            {
                if (addonsCollection == null)
                {
                    addonsCollection = new RadObservableCollection<string>();
                }
                // Cleared and refilled on every read, so each AddonsCollection notification
                // rebuilds the list from the cached license.
                addonsCollection.Clear();
                if (LicenseViewModel.LicenseCached != null)
                {
                    foreach (Addons item in LicenseViewModel.LicenseCached.Addons)
                    {
                        // Each addon enum value becomes display text through
                        // EnumHelper.Description.
                        addonsCollection.Add(EnumHelper.Description(item));
                    }
                }

                return addonsCollection;
            }
        }

        // Document Volume

        public string DocTotalVolumeOneTime
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    // With "#,#" and de-DE, 1234567 becomes "1.234.567", and 0 becomes "" because
                    // the # placeholders print no digit for zero.
                    return LicenseViewModel.LicenseCached.DocTotalVolumeOneTime.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                }
                else
                {
                    return "-";
                }
            }

        }

        /// <summary>
        /// Returns 0 both when no license is cached and when nothing has been used.
        /// </summary>
        public int DocTotalVolumeUsedOneTime
        {
            get
            {
                if (LicenseViewModel.LicenseCached == null)
                {
                    return 0;
                }
                else
                {
                    return LicenseViewModel.LicenseCached.DocTotalVolumeUsedOneTime;
                }
            }

        }

        public string DocTotalVolumeAvailableOneTime
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    return LicenseViewModel.LicenseCached.DocTotalVolumeAvailableOneTime.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                }
                else
                {
                    return "-";
                }
            }

        }

        public string DocTotalVolumeYearly
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    // A single volume marked IsDocUnlimited is enough to show "Unlimited",
                    // whatever the numeric total is. The one-time document totals have no such
                    // check and always show a number.
                    if (LicenseViewModel.LicenseCached.Volumes.Any(p => p.IsDocUnlimited))
                    {
                        return "Unlimited";
                    }
                    else
                    {
                        return LicenseViewModel.LicenseCached.DocTotalVolumeYearly.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                    }
                }
                else
                {
                    return "-";
                }
            }

        }

        public int DocTotalVolumeUsedYearly
        {
            get
            {
                if (LicenseViewModel.LicenseCached == null)
                {
                    return 0;
                }
                else
                {
                    return LicenseViewModel.LicenseCached.DocTotalVolumeUsedYearly;
                }
            }

        }

        public string DocTotalVolumeAvailableYearly
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    if (LicenseViewModel.LicenseCached.Volumes.Any(p => p.IsDocUnlimited))
                    {
                        return "Unlimited";
                    }
                    else
                    {
                        return LicenseViewModel.LicenseCached.DocTotalVolumeAvailableYearly.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                    }
                }
                else
                {
                    return "-";
                }
            }

        }

        // Process Volume

        public Visibility ProcessCounterVisibility
        {
            // The process counters are hidden when no license is cached or when any volume has
            // unlimited processes.
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    if (LicenseViewModel.LicenseCached.Volumes.Any(p => p.IsProcessUnlimited))
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public string ProcessTotalVolumeOneTime
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    if (LicenseViewModel.LicenseCached.Volumes.Any(p => p.IsDocUnlimited))
                    {
                        return "Unlimited";
                    }
                    else
                    {
                        return LicenseViewModel.LicenseCached.ProcessTotalVolumeOneTime.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                    }
                }
                else
                {
                    return "-";
                }
            }

        }


        public int ProcessTotalVolumeUsedOneTime
        {
            get
            {
                if (LicenseViewModel.LicenseCached == null)
                {
                    return 0;
                }
                else
                {
                    return LicenseViewModel.LicenseCached.ProcessTotalVolumeUsedOneTime;
                }
            }

        }

        public string ProcessTotalVolumeAvailableOneTime
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    // Any volume with IsProcessUnlimited turns the available amount into
                    // "Unlimited".
                    if (LicenseViewModel.LicenseCached.Volumes.Any(p => p.IsProcessUnlimited))
                    {
                        return "Unlimited";
                    }
                    else
                    {
                        return LicenseViewModel.LicenseCached.ProcessTotalVolumeAvailableOneTime.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                    }
                }
                else
                {
                    return "-";
                }
            }

        }

        public string ProcessTotalVolumeYearly
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    if (LicenseViewModel.LicenseCached.Volumes.Any(p => p.IsProcessUnlimited))
                    {
                        return "Unlimited";
                    }
                    else
                    {
                        return LicenseViewModel.LicenseCached.ProcessTotalVolumeYearly.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                    }
                }
                else
                {
                    return "-";
                }
            }

        }


        /// <summary>
        /// Returns 0 both when no license is cached and when no process volume has been used.
        /// </summary>
        public int ProcessTotalVolumeUsedYearly
        {
            get
            {
                if (LicenseViewModel.LicenseCached == null)
                {
                    return 0;
                }
                else
                {
                    return LicenseViewModel.LicenseCached.ProcessTotalVolumeUsedYearly;
                }
            }

        }

        public string ProcessTotalVolumeAvailableYearly
        {
            get
            {
                if (LicenseViewModel.LicenseCached != null)
                {
                    if (LicenseViewModel.LicenseCached.Volumes.Any(p => p.IsProcessUnlimited))
                    {
                        return "Unlimited";
                    }
                    else
                    {
                        return LicenseViewModel.LicenseCached.ProcessTotalVolumeAvailableYearly.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
                    }
                }
                else
                {
                    return "-";
                }
            }

        }

        // Notify

        public virtual string ActivatedLicenseFileStatus
        {
            // Virtual, so a derived view model can change how the status text is stored or
            // reported.
            get
            {
                return activatedLicenseFileStatus;
            }
            set
            {
                activatedLicenseFileStatus = value;
                OnPropertyChanged("ActivatedLicenseFileStatus");
            }
        }

        /// <summary>
        /// First notifies every computed property so that bindings re-read LicenseCached. The Abbyy
        /// block runs only when a license is cached and loadAbbyy is true; otherwise the Abbyy
        /// properties keep their previous values but are still notified below.
        /// </summary>
        public virtual void OnPropertyChangedRefresh(bool loadAbbyy)
        {
            OnPropertyChanged("ActivatedLicenseFileStatus");
            OnPropertyChanged("EndUserName");
            OnPropertyChanged("ResellerName");
            OnPropertyChanged("DocTotalVolumeOneTime");
            OnPropertyChanged("DocTotalVolumeYearly");
            OnPropertyChanged("DocTotalVolumeAvailableOneTime");
            OnPropertyChanged("DocTotalVolumeAvailableYearly");
            OnPropertyChanged("DocTotalVolumeUsedOneTime");
            OnPropertyChanged("DocTotalVolumeUsedYearly");
            OnPropertyChanged("ProcessTotalVolumeOneTime");
            OnPropertyChanged("ProcessTotalVolumeYearly");
            OnPropertyChanged("ProcessTotalVolumeAvailableOneTime");
            OnPropertyChanged("ProcessTotalVolumeAvailableYearly");
            OnPropertyChanged("ProcessTotalVolumeUsedOneTime");
            OnPropertyChanged("ProcessTotalVolumeUsedYearly");
            OnPropertyChanged("AddonsCollection");

            if ((LicenseViewModel.LicenseCached != null) && (loadAbbyy))
            {

                // The engine is unloaded and reinitialized only when its folder differs from the
                // main folder, ignoring case, which avoids a reload on every refresh. EngineLoader
                // is used here without a null check, so it must already exist.
                if (!CEActRecognition.Engines.AbbyyEngine.EngineLoader.CurrentAbbyyFolder.Equals(Global.AbbyyFolder, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
                    CEActRecognition.Engines.AbbyyEngine.InitializeEngine(Global.AbbyyFolder);
                }
                CEActRecognition.Engines.AbbyyEngine.SetLicense(CECommon.Global.AbbyyLicenseKey);
                ILicense abbyyLicense = CEActRecognition.Engines.AbbyyEngine.EngineLoader?.Engine?.CurrentLicense;

                // The status is valid only when a license is present and AvailableEngineModules is
                // above zero; a missing license gives the disabled message.
                AbbyyLicenseFileStatus = (abbyyLicense != null && abbyyLicense.AvailableEngineModules > 0) ? Properties.Resources.Message_LicenseValid : Properties.Resources.Message_LicenseDisabled;

                AbbyySerialNumber = abbyyLicense?.SerialNumber ?? "";
                // Without a license this is null, not an empty string, because there is no ??
                // fallback.
                AbbyyRefreshingPeriod = abbyyLicense?.get_VolumeRefreshingPeriod(LicenseCounterTypeEnum.LCT_DOCUMENT).ToString();
                AbbyyTotalVolume = abbyyLicense?.get_Volume(LicenseCounterTypeEnum.LCT_DOCUMENT) ?? 0;
                // Used equals total minus remaining: a volume of 10000 with 7500 remaining gives
                // 2500. Without a license it is 0.
                AbbyyTotalVolumeUsed = (abbyyLicense != null) ? abbyyLicense.get_Volume(LicenseCounterTypeEnum.LCT_DOCUMENT) - CEActRecognition.Engines.AbbyyEngine.EngineLoader.Engine.CurrentLicense.get_VolumeRemaining(LicenseCounterTypeEnum.LCT_DOCUMENT) : 0;
                AbbyyTotalVolumeAvailable = abbyyLicense?.get_VolumeRemaining(LicenseCounterTypeEnum.LCT_DOCUMENT) ?? 0;

                // The designer values are read only when a designer key is set and differs from
                // the main key; the comparison is case-sensitive. Otherwise the designer
                // properties keep whatever they held before.
                if (!string.IsNullOrWhiteSpace(Global.AbbyyLicenseKeyDesigner) && 
                    (!Global.AbbyyLicenseKeyDesigner.Equals(Global.AbbyyLicenseKey)))
                {
                    // This can move the engine to the designer folder, and the engine stays there,
                    // on the designer key, after the refresh.
                    if (!CEActRecognition.Engines.AbbyyEngine.EngineLoader.CurrentAbbyyFolder.Equals(Global.AbbyyFolderDesigner, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
                        CEActRecognition.Engines.AbbyyEngine.InitializeEngine(Global.AbbyyFolderDesigner);
                    }
                    CEActRecognition.Engines.AbbyyEngine.SetLicense(CECommon.Global.AbbyyLicenseKeyDesigner);
                    abbyyLicense = CEActRecognition.Engines.AbbyyEngine.EngineLoader?.Engine?.CurrentLicense;

                    AbbyyLicenseFileStatusDesigner = (abbyyLicense != null && abbyyLicense.AvailableEngineModules > 0) ? Properties.Resources.Message_LicenseValid : Properties.Resources.Message_LicenseDisabled;

                    AbbyySerialNumberDesigner = abbyyLicense?.SerialNumber ?? "";
                    AbbyyRefreshingPeriodDesigner = abbyyLicense?.get_VolumeRefreshingPeriod(LicenseCounterTypeEnum.LCT_DOCUMENT).ToString();
                    AbbyyTotalVolumeDesigner = abbyyLicense?.get_Volume(LicenseCounterTypeEnum.LCT_DOCUMENT) ?? 0;
                    AbbyyTotalVolumeUsedDesigner = (abbyyLicense != null) ? abbyyLicense.get_Volume(LicenseCounterTypeEnum.LCT_DOCUMENT) - CEActRecognition.Engines.AbbyyEngine.EngineLoader.Engine.CurrentLicense.get_VolumeRemaining(LicenseCounterTypeEnum.LCT_DOCUMENT) : 0;
                    AbbyyTotalVolumeAvailableDesigner = abbyyLicense?.get_VolumeRemaining(LicenseCounterTypeEnum.LCT_DOCUMENT) ?? 0;
                }
            }
            // All Abbyy properties are notified whether or not the block above assigned them.
            OnPropertyChanged("AbbyyLicenseVisibility");
            OnPropertyChanged("AbbyyLicenseFileStatus");
            OnPropertyChanged("AbbyySerialNumber");
            OnPropertyChanged("AbbyyRefreshingPeriod");
            OnPropertyChanged("AbbyyTotalVolume");
            OnPropertyChanged("AbbyyTotalVolumeAvailable");
            OnPropertyChanged("AbbyyTotalVolumeUsed");

            OnPropertyChanged("AbbyyLicenseVisibilityDesigner");
            OnPropertyChanged("AbbyyLicenseFileStatusDesigner");
            OnPropertyChanged("AbbyySerialNumberDesigner");
            OnPropertyChanged("AbbyyRefreshingPeriodDesigner");
            OnPropertyChanged("AbbyyTotalVolumeDesigner");
            OnPropertyChanged("AbbyyTotalVolumeAvailableDesigner");
            OnPropertyChanged("AbbyyTotalVolumeUsedDesigner");
        }

        /// <summary>
        /// These auto-properties raise no notification when set; OnPropertyChangedRefresh assigns
        /// them and then raises the notifications itself.
        /// </summary>
        public Visibility AbbyyLicenseVisibility { get; set; }
        public string AbbyyLicenseFileStatus { get; set; }
        public string AbbyySerialNumber { get; set; }
        public string AbbyyRefreshingPeriod { get; set; }
        public int AbbyyTotalVolume { get; set; }
        public int AbbyyTotalVolumeUsed { get; set; }
        public int AbbyyTotalVolumeAvailable { get; set; }

        /// <summary>
        /// This group is filled the same way as the one above, but from the designer key and
        /// designer folder.
        /// </summary>
        public Visibility AbbyyLicenseVisibilityDesigner { get; set; }
        public string AbbyyLicenseFileStatusDesigner { get; set; }
        public string AbbyySerialNumberDesigner { get; set; }
        public string AbbyyRefreshingPeriodDesigner { get; set; }
        public int AbbyyTotalVolumeDesigner { get; set; }
        public int AbbyyTotalVolumeUsedDesigner { get; set; }
        public int AbbyyTotalVolumeAvailableDesigner { get; set; }




    }
}
