namespace SolveRia
{
  using CECommon;
  using CECommonUI;

  /// <summary>
  /// License details tree view base view model.
  /// </summary>
  public abstract class LicenseDetailsBaseViewModel : TreeViewHeaderViewModel
  {
    /// <summary>
    /// Holds the status text; it is set from outside and never derived from the cached license.
    /// </summary>
    string activatedLicenseFileStatus = "";

    #region Constructor
    /// <summary>
    /// Initialises a new instance of the <see cref="LicenseDetailsBaseViewModel" /> class.
    /// </summary>
    /// <param name="parent">Parent</param>
    public LicenseDetailsBaseViewModel(TreeViewItemViewModel parent)
      : base(false, "License", parent)
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets ActivatedLicenseFileType.
    /// </summary>
    public string ActivatedLicenseFileType
    {
      // The empty setter allows two-way bindings without an error; any value written is discarded.
      get { return this.LicenseViewModel.LicenseCached == null ? "" : EnumHelper.Description(this.LicenseViewModel.LicenseCached.LicenseType); }
      set { }
    }

    /// <summary>
    /// Gets EndUserName.
    /// </summary>
    public string EndUserName
    {
      get { return this.LicenseViewModel.LicenseCached == null ? "" : this.LicenseViewModel.LicenseCached.EndUserName; }
    }

    /// <summary>
    /// Gets ResellerName.
    /// </summary>
    public string ResellerName
    {
      get { return this.LicenseViewModel.LicenseCached == null ? "" : this.LicenseViewModel.LicenseCached.ResellerName; }
    }

    /// <summary>
    /// Gets LicenseGUID.
    /// </summary>
    public string LicenseGUID
    {
      get
      {
        if (this.LicenseViewModel.LicenseCached != null)
          return this.LicenseViewModel.LicenseCached.Id.ToString();
        else
          return "";
      }
    }

    /// <summary>
    /// ActivatedLicenseFileStatus.
    /// </summary>
    public virtual string ActivatedLicenseFileStatus
    {
      get
      {
        return this.activatedLicenseFileStatus;
      }
      set
      {
        this.activatedLicenseFileStatus = value;
        this.OnPropertyChanged("ActivatedLicenseFileStatus");
      }
    }

    #endregion
    #region Public methods

    /// <summary>
    /// On property changed refresh.
    /// </summary>
    /// <param name="loadAbbyy">Load Abbyy AdvLicence GUIDs.</param>
    public virtual void OnPropertyChangedRefresh(bool loadAbbyy)
    {
      // Raised for each property read from LicenseCached, so views refresh after the cached
      // license changes.
      this.OnPropertyChanged("ActivatedLicenseFileStatus");
      this.OnPropertyChanged("ActivatedLicenseFileType");
      this.OnPropertyChanged("EndUserName");
      this.OnPropertyChanged("ActivatedLicenseFileType");
      this.OnPropertyChanged("ResellerName");
    }
    #endregion
  }
}
