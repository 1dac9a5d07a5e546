/*
 * Binds an authentication profile's user name and password, read through the base's selected
 * profile cast to IAuthenticationSettings on every access.
 */
namespace SolveRia
{
   using CECommon.Settings;
   using CECommon.Interfaces;
   using CECommonUI;

   public class BaseAuthenticationViewModel : SettingsProfileViewModel
   {
      #region Constructor.
      
      public BaseAuthenticationViewModel(SettingsProfile selectedProfile, CECommonUI.TreeViewItemViewModel parent)
         : base(selectedProfile, parent)
      {
      }

      #endregion

      #region Properties

      public IAuthenticationSettings ISettings => (IAuthenticationSettings)base.SelectedProfile;

		public string UserName
      {
         get
         {
            return ISettings.UserName;
         }
         set
         {
            ISettings.UserName = value;
            base.OnPropertyChanged("UserName");
         }
      }

      /// <summary>
      /// Write-only: the value is stored on the settings but is never read back or announced with a
      /// change notification.
      /// </summary>
      public string Password
      {
         set
         {
            ISettings.PassWord = value;
         }
      }

      #endregion
   }
}
