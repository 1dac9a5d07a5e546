/*
 * Shows cached license figures in the license tree node. Expiry, yearly volume, available volume,
 * used volume and license serials are read from LicenseViewModel.LicenseCached. When nothing is
 * cached they fall back to "-", 0 or an empty string. OnPropertyChangedRefresh raises change
 * notifications for the base properties and these properties, so bound views read them again after
 * the cached license changes.
 */
namespace SolveRia
{
  using System.Linq;

  using CECommon.Structures;
  using CECommonUI;

  /// <summary>
  /// License details tree view view model.
  /// </summary>
  public sealed class LicenseDetailsAnonViewModel : LicenseDetailsBaseViewModel
  {
    #region Constructor
    /// <summary>
    /// Initialises a new instance of the <see cref="LicenseDetailsAnonViewModel" /> class.
    /// </summary>
    /// <param name="parent">Parent</param>
    public LicenseDetailsAnonViewModel(TreeViewItemViewModel parent)
      : base(parent)
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets ExpirationDate.
    /// </summary>
    public string ExpirationDate
    {
      get
      {
        // In .NET custom formats "/" is the current culture's date separator, so under a German
        // culture the result reads like 31.12.2025 rather than with slashes.
        if (this.LicenseViewModel.LicenseCached != null)
            return this.LicenseViewModel.LicenseCached.ExpirationDate.ToString("dd/MM/yyyy");
        else
            return "-";
      }
    }

    /// <summary>
    /// Gets TotalVolumeYearly.
    /// </summary>
    public string TotalVolumeYearly
    {
      get
      {
        // Grouping uses German separators, so 1234567 shows as 1.234.567; with "#,#" a value of 0
        // formats as an empty string, not "0".
        if (this.LicenseViewModel.LicenseCached != null)
          return this.LicenseViewModel.LicenseCached.TotalVolumeYearly.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
        else
          return "-";
      }
    }

    /// <summary>
    /// Gets TotalVolumeUsedYearly.
    /// </summary>
    public int TotalVolumeUsedYearly
    {
      get
      {
        // Returned as a raw int, unlike the other volume properties, and 0 when no license is
        // cached.
        if (this.LicenseViewModel.LicenseCached != null)
          return this.LicenseViewModel.LicenseCached.TotalVolumeUsedYearly;
        else
          return 0;
      }
    }

    /// <summary>
    /// Gets TotalVolumeAvailableYearly.
    /// </summary>
    public string TotalVolumeAvailableYearly
    {
      get
      {
        if (this.LicenseViewModel.LicenseCached != null)
          return this.LicenseViewModel.LicenseCached.TotalVolumeAvailableYearly.ToString("#,#", System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
        else
          return "-";
      }
    }

    /// <summary>
    /// Gets AdvLicenseGUIDs.
    /// </summary>
    public string AdvLicenseGUIDs
    {
      get
      {
        // Serials are joined with "; ", so a cached license with no entries gives an empty string.
        if (this.LicenseViewModel.LicenseCached != null)
          return string.Join("; ", this.LicenseViewModel.LicenseCached.AbbyyLicenses.Select(p => p.Serial));
        else
            return "";
      }
    }
    #endregion
    #region Public methods

    /// <summary>
    /// On property changed refresh.
    /// </summary>
    /// <param name="loadAbbyy">Load Abbyy AdvLicence GUIDs.</param>
    public override void OnPropertyChangedRefresh(bool loadAbbyy)
    {
      // The base notifications are raised first, and loadAbbyy is passed on without being used
      // here.
      base.OnPropertyChangedRefresh(loadAbbyy);

      this.OnPropertyChanged("ExpirationDate");
      this.OnPropertyChanged("TotalVolumeYearly");
      this.OnPropertyChanged("TotalVolumeAvailableYearly");
      this.OnPropertyChanged("TotalVolumeUsedYearly");
      this.OnPropertyChanged("AdvLicenseGUIDs");
    }
    #endregion
  }
}
