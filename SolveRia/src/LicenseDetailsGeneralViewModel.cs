/*
 * Displays the cached license's volumes, addons and applications, along with the state of the
 * recognition engine's licenses. Volume getters read LicenseViewModel.LicenseCached on each access
 * and fall back to "-" or 0 when no license is cached. OnPropertyChangedRefresh is the update
 * path: it notifies the computed properties, can reload the engine under the main and then the
 * designer key, copies the figures into auto-properties, and notifies those too. The
 * auto-properties raise nothing themselves.
 */
using CECommon;
using CECommonUI;
using System;
using System.Windows;
using Telerik.Windows.Data;

namespace SolveRia
{
	public class LicenseDetailsGeneralViewModel : LicenseDetailsBaseViewModel
	{
		#region Private Fields

		/// <summary>
		/// Created lazily and then reused, so bindings keep the same collection instance while its
		/// contents are replaced.
		/// </summary>
		private RadObservableCollection<string> addonsCollection;
		private RadObservableCollection<Applications> applicationsCollection;

		#endregion Private Fields

		#region Public Constructors

		public LicenseDetailsGeneralViewModel( TreeViewItemViewModel parent ) : base( parent ) { }

		#endregion Public Constructors

		#region Public Properties

		public RadObservableCollection<string> AddonsCollection
		{
			get
			{
				// Each get clears and refills the collection from the cached license, mapping each
				// addon to its enum description. With no license or no addons it comes back empty.
				if ( addonsCollection == null ) { addonsCollection = new RadObservableCollection<string>(); }

				addonsCollection.Clear();

				if ( LicenseViewModel.LicenseCached?.Addons != null )
				{
					foreach ( Addons addon in LicenseViewModel.LicenseCached.Addons ) { addonsCollection.Add( EnumHelper.Description( addon ) ); }
				}

				return addonsCollection;
			}
		}

		public RadObservableCollection<Applications> ApplicationsCollection
		{
			get
			{
				if ( applicationsCollection == null ) { applicationsCollection = new RadObservableCollection<Applications>(); }

				applicationsCollection.Clear();

				// With a cached license the applications are copied in as they are; with none, the
				// list stays empty after the clear.
				if ( LicenseViewModel.LicenseCached != null ) { applicationsCollection.AddRange( LicenseViewModel.LicenseCached.Applications ); }

				return applicationsCollection;
			}
		}

		#endregion Public Properties

		/// <summary>
		/// Totals are returned as strings so the view can show "-" without a cached license, while
		/// the used counts fall back to 0.
		/// </summary>
		public string TotalVolumeOneTime
		{
			get
			{
				if ( LicenseViewModel.LicenseCached != null )
				{
					return LicenseViewModel.LicenseCached.TotalVolumeOneTime.ToString();
				}
				return "-";
			}
		}

		public int TotalVolumeUsedOneTime
		{
			get
			{
				if ( LicenseViewModel.LicenseCached == null ) { return 0; }
				return LicenseViewModel.LicenseCached.TotalVolumeUsedOneTime;
			}
		}

		public string TotalVolumeAvailableOneTime
		{
			get
			{
				if ( LicenseViewModel.LicenseCached != null )
				{
					return LicenseViewModel.LicenseCached.TotalVolumeAvailableOneTime.ToString();
				}
				return "-";
			}
		}

		public string TotalVolumeYearly
		{
			get
			{
				if ( LicenseViewModel.LicenseCached != null )
				{
					return LicenseViewModel.LicenseCached.TotalVolumeYearly.ToString();
				}
				return "-";
			}
		}

		public static int TotalVolumeUsedYearly
		{
			get
			{
				if ( LicenseViewModel.LicenseCached == null ) { return 0; }
				return LicenseViewModel.LicenseCached.TotalVolumeUsedYearly;
			}
		}

		public static string TotalVolumeAvailableYearly
		{
			get
			{
				if ( LicenseViewModel.LicenseCached != null )
				{
					return LicenseViewModel.LicenseCached.TotalVolumeAvailableYearly.ToString();
				}
				return "-";
			}
		}

		/// <summary>
		/// Notifies all license-derived properties, then reloads engine license data only when a
		/// license is cached and loadAbbyy is true. Engine fields are notified either way, so with
		/// loadAbbyy false the view re-reads their previous values.
		/// </summary>
		public override void OnPropertyChangedRefresh( bool loadAbbyy )
		{
			base.OnPropertyChangedRefresh( loadAbbyy );

			OnPropertyChanged( "TotalVolumeOneTime" );
			OnPropertyChanged( "TotalVolumeYearly" );
			OnPropertyChanged( "TotalVolumeAvailableOneTime" );
			OnPropertyChanged( "TotalVolumeAvailableYearly" );
			OnPropertyChanged( "TotalVolumeUsedOneTime" );
			OnPropertyChanged( "TotalVolumeUsedYearly" );
			OnPropertyChanged( "ApplicationsCollection" );
			OnPropertyChanged( "AddonsCollection" );
			OnPropertyChanged( "TotalVolumeAvailableInvoice" );
			OnPropertyChanged( "TotalVolumeUsedInvoice" );
			OnPropertyChanged( "TotalVolumeInvoice" );
			if ( LicenseViewModel.LicenseCached != null && loadAbbyy )
			{
				#region Abbyy

				// The engine is unloaded and reinitialised only when its current folder differs
				// from Global.AbbyyFolder, compared ignoring case, so a repeat refresh reuses the
				// running engine.
				if ( !CEActRecognition.Engines.AbbyyEngine.EngineLoader.CurrentAbbyyFolder.Equals( Global.AbbyyFolder, StringComparison.InvariantCultureIgnoreCase ) )
				{
					CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
					CEActRecognition.Engines.AbbyyEngine.InitializeEngine( Global.AbbyyFolder );
				}

				// The key is set before CurrentLicense is read below, so the figures that follow
				// come from the Global.AbbyyLicenseKeyFixed license.
				CEActRecognition.Engines.AbbyyEngine.SetLicense( Global.AbbyyLicenseKeyFixed );

				FREngine.ILicense abbyyLicense = CEActRecognition.Engines.AbbyyEngine.EngineLoader?.Engine?.CurrentLicense;
				// A license counts as valid only if it exists and reports at least one available
				// engine module. With no license the serial is empty, the volumes are 0 and the
				// refreshing period is null.
				AbbyyLicenseFileStatus = abbyyLicense != null && abbyyLicense.AvailableEngineModules > 0
					? Properties.Resources.Message_LicenseValid
					: Properties.Resources.Message_LicenseDisabled;
				AbbyySerialNumber = abbyyLicense?.SerialNumber ?? "";
				AbbyyRefreshingPeriod =
						abbyyLicense?.get_VolumeRefreshingPeriod(
							FREngine.LicenseCounterTypeEnum.LCT_Pages
						).ToString();
				AbbyyTotalVolume = abbyyLicense?.get_Volume( FREngine.LicenseCounterTypeEnum.LCT_Pages ) ?? 0;
				// Used pages are total page volume minus remaining page volume; for example, 10000
				// total and 2500 remaining give 7500 used.
				AbbyyTotalVolumeUsed = abbyyLicense != null
					? ( abbyyLicense.get_Volume( FREngine.LicenseCounterTypeEnum.LCT_Pages )
			   - CEActRecognition.Engines.AbbyyEngine.EngineLoader.Engine.CurrentLicense.get_VolumeRemaining(
				   FREngine.LicenseCounterTypeEnum.LCT_Pages ) )
					: 0;
				AbbyyTotalVolumeAvailable =
					abbyyLicense?.get_VolumeRemaining( FREngine.LicenseCounterTypeEnum.LCT_Pages ) ?? 0;
				#endregion Abbyy

				#region Abbyy Designer
				// Read only when a designer key is set and differs from the main key. The engine
				// is then left on the designer folder and key; when this block is skipped, the
				// designer fields keep their old values.
				if ( !String.IsNullOrWhiteSpace( Global.AbbyyLicenseKeyDesigner ) && !Global.AbbyyLicenseKeyDesigner.Equals( Global.AbbyyLicenseKeyFixed ) )
				{

					if ( !CEActRecognition.Engines.AbbyyEngine.EngineLoader.CurrentAbbyyFolder.Equals( Global.AbbyyFolderDesigner, StringComparison.InvariantCultureIgnoreCase ) )
					{
						CEActRecognition.Engines.AbbyyEngine.UnloadEngine();
						CEActRecognition.Engines.AbbyyEngine.InitializeEngine( Global.AbbyyFolderDesigner );
					}

					CEActRecognition.Engines.AbbyyEngine.SetLicense( Global.AbbyyLicenseKeyDesigner );

					abbyyLicense = CEActRecognition.Engines.AbbyyEngine.EngineLoader?.Engine?.CurrentLicense;
					AbbyyLicenseFileStatusDesigner = abbyyLicense != null && abbyyLicense.AvailableEngineModules > 0
						? Properties.Resources.Message_LicenseValid
						: Properties.Resources.Message_LicenseDisabled;
					AbbyySerialNumberDesigner = abbyyLicense?.SerialNumber ?? "";
					AbbyyRefreshingPeriodDesigner =
							abbyyLicense?.get_VolumeRefreshingPeriod(
								FREngine.LicenseCounterTypeEnum.LCT_Pages
					).ToString();
					AbbyyTotalVolumeDesigner = abbyyLicense?.get_Volume( FREngine.LicenseCounterTypeEnum.LCT_Pages ) ?? 0;
					AbbyyTotalVolumeUsedDesigner = abbyyLicense != null
						? ( abbyyLicense.get_Volume( FREngine.LicenseCounterTypeEnum.LCT_Pages )
									- CEActRecognition.Engines.AbbyyEngine.EngineLoader.Engine.CurrentLicense.get_VolumeRemaining(
										FREngine.LicenseCounterTypeEnum.LCT_Pages ) )
						: 0;
					AbbyyTotalVolumeAvailableDesigner =
						abbyyLicense?.get_VolumeRemaining( FREngine.LicenseCounterTypeEnum.LCT_Pages ) ?? 0;
				}

				#endregion Abbyy Designer


			}

			// Notified whether or not the engine block above ran.
			OnPropertyChanged( "AbbyyLicenseVisibility" );
			OnPropertyChanged( "AbbyyLicenseFileStatus" );
			OnPropertyChanged( "AbbyySerialNumber" );
			OnPropertyChanged( "AbbyyRefreshingPeriod" );
			OnPropertyChanged( "AbbyyTotalVolume" );
			OnPropertyChanged( "AbbyyTotalVolumeAvailable" );
			OnPropertyChanged( "AbbyyTotalVolumeUsed" );

			OnPropertyChanged( "AbbyyLicenseVisibilityDesigner" );
			OnPropertyChanged( "AbbyyLicenseFileStatusDesigner" );
			OnPropertyChanged( "AbbyySerialNumberDesigner" );
			OnPropertyChanged( "AbbyyRefreshingPeriodDesigner" );
			OnPropertyChanged( "AbbyyTotalVolumeDesigner" );
			OnPropertyChanged( "AbbyyTotalVolumeAvailableDesigner" );
			OnPropertyChanged( "AbbyyTotalVolumeUsedDesigner" );
		}

		/// <summary>
		/// Visible only when a license is cached and its addons include Invoice; the empty setter
		/// lets two-way bindings write without effect.
		/// </summary>
		public Visibility ShowInvoiceLicense
		{
			get
			{
				if ( LicenseViewModel.LicenseCached != null && LicenseViewModel.LicenseCached.Addons.Contains( Addons.Invoice ) )
				{
					return Visibility.Visible;
				}
				else
				{
					return Visibility.Collapsed;
				}
			}
			set { }
		}
		/// <summary>
		/// Shows the valid message only while some invoice volume remains, so zero remaining, or no
		/// cached license, shows the disabled message.
		/// </summary>
		public string InvoiceLicenseFileStatus
		{
			get
			{

				if ( TotalVolumeAvailableInvoice > 0 )
				{
					return Properties.Resources.Message_LicenseValid;
				}
				else
				{
					return Properties.Resources.Message_LicenseDisabled;
				}
			}
			set { }
		}

		public string InvoiceRefreshingPeriod { get => Properties.Resources.Message_LicenseYearly; set { } }

		/// <summary>
		/// Invoice counts return 0 without a cached license, and their empty setters discard any
		/// written value.
		/// </summary>
		public int TotalVolumeUsedInvoice
		{
			get
			{
				if ( LicenseViewModel.LicenseCached == null ) { return 0; }
				return LicenseViewModel.LicenseCached.TotalVolumeUsedInvoice;
			}
			set { }
		}

		public int TotalVolumeInvoice
		{
			get
			{
				if ( LicenseViewModel.LicenseCached == null ) { return 0; }
				return LicenseViewModel.LicenseCached.TotalVolumeInvoice;
			}
			set { }
		}

		public int TotalVolumeAvailableInvoice
		{
			get
			{
				if ( LicenseViewModel.LicenseCached == null ) { return 0; }
				return LicenseViewModel.LicenseCached.TotalVolumeAvailableInvoice;
			}
			set { }
		}
		#region Abbyy

		public Visibility AbbyyLicenseVisibility { get; set; }

		/// <summary>
		/// Like the engine fields below, this is filled by OnPropertyChangedRefresh, which then
		/// raises its notification by name.
		/// </summary>
		public string AbbyyLicenseFileStatus { get; set; }

		public string AbbyySerialNumber { get; set; }

		public string AbbyyRefreshingPeriod { get; set; }

		public int AbbyyTotalVolume { get; set; }

		public int AbbyyTotalVolumeUsed { get; set; }

		public int AbbyyTotalVolumeAvailable { get; set; }
		#endregion Abbyy

		#region DesignerAbbyy
		public Visibility AbbyyLicenseVisibilityDesigner { get; set; }

		/// <summary>
		/// Designer counterparts of the engine fields above, filled only when a separate designer
		/// key is configured.
		/// </summary>
		public string AbbyyLicenseFileStatusDesigner { get; set; }

		public string AbbyySerialNumberDesigner { get; set; }

		public string AbbyyRefreshingPeriodDesigner { get; set; }

		public int AbbyyTotalVolumeDesigner { get; set; }

		public int AbbyyTotalVolumeUsedDesigner { get; set; }

		public int AbbyyTotalVolumeAvailableDesigner { get; set; }
		#endregion DesignerAbbyy
	}
}
