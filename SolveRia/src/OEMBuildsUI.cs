namespace SolveRia
{
  using System;
  using System.Diagnostics;
  using System.IO;
  using System.Runtime.CompilerServices;
  using System.Windows.Media;
  using CECommon;

  /// <summary>
  /// Static helpers that pick branded images, help pages and colour scheme names from the global
  /// OEM build type.
  /// </summary>
  public static class OEMBuildsUI
  {
    /// <summary>
    /// Language code used for the splash image and help folder; null or empty falls back to "nl".
    /// </summary>
    public static string Language = "";

    #region Icon designer
    /// <summary>
    /// Gets IconDesigner.
    /// </summary>
    public static System.Windows.Media.Imaging.BitmapImage IconDesigner
    {
      get
      {
        // Each getter call builds a new BitmapImage; a build type without a case here throws
        // rather than showing no icon.
        switch (CECommon.Global.OEMBuildType)
        {
          case OEMBuildTypes.None:
            return new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/SolveRia;component/Resources/SolveRiaIcon.ico"));
          case OEMBuildTypes.Dralevik:
            return new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/SolveRia;component/Resources/BrateriaWhite.ico"));
          default:
            throw new Exception("Invalid OEM Build Type: " + CECommon.Global.OEMBuildType.ToString());
        }
      }
    }
    #endregion

    #region Splash designer
    /// <summary>
    /// Gets SplashDesigner.
    /// </summary>
    public static System.Windows.Media.Imaging.BitmapImage SplashDesigner
    {
      get
      {
        switch (CECommon.Global.OEMBuildType)
        {
          case OEMBuildTypes.None:
            return new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/SolveRia;component/Resources/SolveRiaSplash.png"));
          case OEMBuildTypes.Dralevik: // Brateria
            // The Dralevik splash is chosen per language, so a resource named
            // OctoBlackDesignerSplash_<lang>.png must exist for every language that can be set.
            var lang = "";
            if (string.IsNullOrEmpty(OEMBuildsUI.Language))
              lang = "nl";
            else
              lang = OEMBuildsUI.Language;
            // With Language "de" this loads OctoBlackDesignerSplash_de.png; an unknown language
            // gives a URI that no resource matches.
            return new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/SolveRia;component/Resources/OctoBlackDesignerSplash_"+ lang +".png"));
          default:
            throw new Exception("Invalid OEM Build Type: " + CECommon.Global.OEMBuildType.ToString());
        }
      }
    }
    #endregion

    #region Show Help
    /// <summary>
    /// Shows help designer.
    /// </summary>
    public static void ShowHelpDesigner()
    {
      ShowHelp(DetermineHelpfile("Designer"));
    }

    private static string GetLanguage()
    {
      
      if (!string.IsNullOrEmpty(OEMBuildsUI.Language))
        return OEMBuildsUI.Language;
      else
        // By default the language should be Dutch.
        return "nl";
    }

    /// <summary>
    /// Determines the helpfile.
    /// </summary>
    /// <param name="module">The module.</param>
    /// <returns></returns>
    private static string DetermineHelpfile(string module)
    {
      // The assembly location is turned into a plain directory path; unescaping keeps folder names
      // with spaces or other escaped characters intact.
      var strUrl = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
      var applicationPath = System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(strUrl.Uri.LocalPath));
      string filePath = "";
      string language = OEMBuildsUI.GetLanguage();
     
      // Example: module "Designer" and language "fr" give
      // <app>\wwwroot\helpfiles\Designer\fr\index.html.
      filePath = System.IO.Path.Combine(applicationPath, "wwwroot", "helpfiles", module, language, "index.html");

      // Look for the actual file inside the folder, if not existing move on to another language folder.
      if (!File.Exists(filePath))
      {
        // Select another language (English)
        var fallbackPath = System.IO.Path.Combine(applicationPath, "wwwroot", "helpfiles", module, "en", "index.html");
        // If neither the language file nor the English one exists, the missing language path is
        // still returned, so ShowHelp reports the path the user asked for.
        if (File.Exists(fallbackPath))
          filePath = fallbackPath;
      }
      return filePath;
    }

    /// <summary>
    /// Shows help.
    /// </summary>
    /// <param name="helpFile">The help file.</param>
    /// <exception cref="Exception">Raised if the file could not be found.</exception>
    private static void ShowHelp(string helpFile)
    {
      // Only a missing file throws; a failure while launching the shell handler is caught and not
      // shown to the user.
      if (File.Exists(helpFile))
      {
        try
        {
          // Use ProcessStartInfo class
          ProcessStartInfo startInfo = new()
          {
            UseShellExecute = true,
            FileName = helpFile
          };

          // Start the process
          System.Diagnostics.Process.Start(startInfo);
        }
        catch (Exception)
        {
        }
      }
      else
      {
        throw new Exception(string.Format(Properties.Resources.Message_Error_HelpFileNotFound, helpFile));
      }
    }
    #endregion

    #region Label front color
    /// <summary>
    /// Gets LabelFrontColor.
    /// </summary>
    public static System.Windows.Media.Brush LabelFrontColor
    {
      get { return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black); }
    }
    #endregion

    #region Colorscheme prefix
    /// <summary>
    /// Colorscheme prefix based on build type.
    /// </summary>
    /// <returns>Prefix.</returns>
    /// <exception cref="Exception">Invalid OEM buildtype exception.</exception>
    public static string ColorSchemePrefix()
    {
      switch (CECommon.Global.OEMBuildType)
      {
        // Both build types share the same scheme prefix; a new build type must be added here or
        // this throws.
        case OEMBuildTypes.None:
        case OEMBuildTypes.Dralevik:
          return "Brateria";
        default:
          throw new Exception("Unhandled OEM Build Type: " + CECommon.Global.OEMBuildType.ToString());
      }
    }
    #endregion
  }
}
