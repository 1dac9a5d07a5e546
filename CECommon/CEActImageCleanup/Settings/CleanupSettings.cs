using CECommon.Settings;
using CEActImageCleanup.Settings.Filters;

namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// A standard image cleanup profile: the filters, colour, resolution and size changes of the
    /// internal process, a predefined process or a command-line program.
    /// </summary>
    public class CleanupSettings : SettingsProfile
    {
        private PredefinedProcessTypes predefinedProcessType;

        public CleanupProcess CleanupProcess { get; set; }

        public ImageColorModes ImageColorMode { get; set; }

        public ConvertMonoSettings ConvertMonoSettings { get; set; } = new ConvertMonoSettings();

        /// <summary>
        /// Setting another type gives PredefinedProcess the default settings of that type.
        /// </summary>
        public PredefinedProcessTypes PredefinedProcessType
        {
            get => predefinedProcessType;
            set
            {
                if (value != predefinedProcessType)
                    PredefinedProcess = value == PredefinedProcessTypes.LzwContrast ? new PredefLzwContrast() : null;
                predefinedProcessType = value;
            }
        }

        public PredefinedProcess PredefinedProcess { get; set; }

        /// <summary>
        /// An image whose resolution (dpi) lies outside these limits is resampled to the nearest
        /// one; 0 is no limit.
        /// </summary>
        public int ResampleDpiLowerLimit { get; set; }

        public int ResampleDpiUpperLimit { get; set; }

        /// <summary>
        /// An image whose resolution lies outside these limits gets the nearest one as its
        /// resolution, without resampling; 0 is no limit.
        /// </summary>
        public int DensityDpiLowerLimit { get; set; }

        public int DensityDpiUpperLimit { get; set; }

        /// <summary>
        /// Degrees clockwise: 0, 90, 180 or 270.
        /// </summary>
        public int Rotation { get; set; }

        /// <summary>
        /// Size in percent; 0 or 100 keeps the size.
        /// </summary>
        public int RescalePerc { get; set; }

        /// <summary>
        /// A larger image is scaled down to fit; 0 is no limit.
        /// </summary>
        public int RescaleMaxWidth { get; set; }

        public int RescaleMaxHeight { get; set; }

        /// <summary>
        /// The program of the command-line process; its arguments name the input file as {0} and
        /// the file to write as {1}.
        /// </summary>
        public string CmdLineFileName { get; set; }

        public string CmdLineArgs { get; set; }

        public CleanupFilter BlackBorderRemoval { get; set; } = new CleanupFilter();

        public CleanupFilter Deshade { get; set; } = new CleanupFilter();

        public CleanupFilter Deskew { get; set; } = new CleanupFilter();

        public CleanupFilter Despeckle { get; set; } = new CleanupFilter();

        public CleanupFilter HorLineRemoval { get; set; } = new CleanupFilter();

        public CleanupFilter StreakRemoval { get; set; } = new CleanupFilter();

        public CleanupFilter VertLineRemoval { get; set; } = new CleanupFilter();
    }
}
