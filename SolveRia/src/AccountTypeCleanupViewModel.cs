/*
 * Backs the cleanup screen for one account type. The two cleanup flags are stored on the account.
 * The view model writes CSV reports on working folders, export zips and export zip parts, and runs
 * the cleanup itself. Each report handler first asks for a save location. It then builds a
 * CleanupHelper from the database settings, collects instances and writes them to the chosen file.
 * The export path list comes from the ProcessResultPath of each non-default workflow profile, with
 * duplicates removed without regard to case. Cleanup gathers only the categories whose flags are
 * set, passes them with the temp folder to the helper, and shows the helper's progress reports as
 * user messages.
 */
namespace SolveRia
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using CECommon.Settings;
  using CECommonUI;
  using CEImport;
  using CEImport.Settings;
  using Telerik.Windows.Controls;
  using System.IO;
  using System.Globalization;
  using System.Data.Common;
  using Microsoft.Win32;
  using CECommon;

  public class AccountTypeCleanupViewModel : AccountTypeBaseViewModel
  {
    #region Fields
    /// <summary>
    /// Supplies the database settings given to every CleanupHelper and the temp folder scanned for
    /// working folders.
    /// </summary>
    private CEBaseSettings _settings;
    #endregion

    #region Constructor
    public AccountTypeCleanupViewModel(BaseAccountSettings account, AccountTypes accountType, CEBaseSettings baseSettings)
      : base(account, accountType)
    {
      _settings = baseSettings;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Taken from Account.AccountType, not from the accountType constructor argument.
    /// </summary>
    public override string Name => Account.AccountType.ToString();
    /// <summary>
    /// Writes straight through to Account, so Cleanup reads the same value the checkbox last set.
    /// </summary>
    public bool IsCleanupWorking
    {
      get => Account.IsCleanupWorking;
      set
      {
        Account.IsCleanupWorking = value;
        this.OnPropertyChanged("IsCleanupWorking");
      }
    }
    /// <summary>
    /// One flag gates both export zips and export zip parts in Cleanup.
    /// </summary>
    public bool IsCleanupDownloadResults
    {
      get => Account.IsCleanupDownloadResults;
      set
      {
        Account.IsCleanupDownloadResults = value;
        this.OnPropertyChanged("IsCleanupDownloadResults");
      }
    }
    #endregion
    #region Commands
    #region GenerateReport_WorkingCommand
    /// <summary>
    /// Created on first get and reused afterwards; its can-execute delegate returns true, so the
    /// command itself never disables the button.
    /// </summary>
    DelegateCommand generateReport_WorkingCommand;
    /// <summary>
    /// Gets command.
    /// </summary>
    public DelegateCommand GenerateReport_WorkingCommand
    {
      get
      {
        if (generateReport_WorkingCommand == null)
          generateReport_WorkingCommand = new DelegateCommand(p => { GenerateReport_WorkingFolders(); }, p => { return true; });

        return generateReport_WorkingCommand;
      }
    }
    #endregion
    #region GenerateReport_ExportZipsCommand
    DelegateCommand generateReport_ExportZipsCommand;
    /// <summary>
    /// Gets command.
    /// </summary>
    public DelegateCommand GenerateReport_ExportZipsCommand
    {
      get
      {
        if (generateReport_ExportZipsCommand == null)
          generateReport_ExportZipsCommand = new DelegateCommand(p => { GenerateReport_ExportZips(); }, p => { return true; });

        return generateReport_ExportZipsCommand;
      }
    }
    #endregion
    #region GenerateReport_ExportZipPartsCommand
    DelegateCommand generateReport_ExportZipPartsCommand;
    /// <summary>
    /// Gets command.
    /// </summary>
    public DelegateCommand GenerateReport_ExportZipPartsCommand
    {
      get
      {
        if (generateReport_ExportZipPartsCommand == null)
          generateReport_ExportZipPartsCommand = new DelegateCommand(p => { GenerateReport_ExportZipsParts(); }, p => { return true; });

        return generateReport_ExportZipPartsCommand;
      }
    }
    #endregion
    #region CleanupCommand
    /// <summary>
    /// Starts the cleanup with no save dialog and no confirmation inside this class.
    /// </summary>
    DelegateCommand cleanupCommand;
    /// <summary>
    /// Gets command.
    /// </summary>
    public DelegateCommand CleanupCommand
    {
      get
      {
        if (cleanupCommand == null)
          cleanupCommand = new DelegateCommand(p => { Cleanup(); }, p => { return true; });

        return cleanupCommand;
      }
    }
    #endregion
    #endregion
    #region Handlers
    private void GenerateReport_WorkingFolders()
    {
      var browseHandler = new BrowseHandler();
      browseHandler.DefaultExtension = ".csv";
      // The stamp is local time from year to second, 14 digits, so two reports made in the same
      // second get the same default name.
      browseHandler.DefaultFileName = "Working folders_" + DateTime.Now.ToString("yyyyMMddHHmmss");

      // Nothing is scanned unless the dialog is confirmed; SelectedLocation becomes the output
      // file.
      if (browseHandler.SaveFileDialog())
      {
        var helper = new CleanupHelper(_settings.DataBaseSettings);
        // The report handlers pass true as the second argument, while Cleanup passes false for the
        // same calls.
        var workingFolderInstances = helper.GenerateWorkingFolderInstances(_settings.FolderSettings.TempFolder, true);

        ExportWorkingFolderInstancesToCsv(browseHandler.SelectedLocation, workingFolderInstances);
      }
    }
    private void GenerateReport_ExportZips()
    {
      var browseHandler = new BrowseHandler();
      browseHandler.DefaultExtension = ".csv";
      browseHandler.DefaultFileName = "Export zips_" + DateTime.Now.ToString("yyyyMMddHHmmss");

      if (browseHandler.SaveFileDialog())
      {
        var paths = new List<string>();
        // For example, profiles with result paths C:\Out and c:\out add only the first spelling,
        // so a folder is listed once.
        foreach (Workflow profile in ProfilesCollection.WorkflowProfiles.Where(p => !p.IsDefault))
        {
          if (!paths.Any(p => p.Equals(profile.ProcessResultPath, StringComparison.OrdinalIgnoreCase)))
          {
            paths.Add(profile.ProcessResultPath);
          }
        }
        var helper = new CleanupHelper(_settings.DataBaseSettings);
        var downloadExportInstances = helper.GenerateDownloadExportInstances(paths, true);

        ExportDownloadExportInstancesToCsv(browseHandler.SelectedLocation, downloadExportInstances);
      }
    }
    /// <summary>
    /// Uses the same path collection and CSV layout as the export zips report, but its rows come
    /// from GenerateDownloadZipPartInstances.
    /// </summary>
    private void GenerateReport_ExportZipsParts()
    {
      var browseHandler = new BrowseHandler();
      browseHandler.DefaultExtension = ".csv";
      browseHandler.DefaultFileName = "Export zip parts_" + DateTime.Now.ToString("yyyyMMddHHmmss");

      if (browseHandler.SaveFileDialog())
      {
        var paths = new List<string>();
        foreach (Workflow profile in ProfilesCollection.WorkflowProfiles.Where(p => !p.IsDefault))
        {
          if (!paths.Any(p => p.Equals(profile.ProcessResultPath, StringComparison.OrdinalIgnoreCase)))
          {
            paths.Add(profile.ProcessResultPath);
          }
        }
        var helper = new CleanupHelper(_settings.DataBaseSettings);
        var downloadExportInstances = helper.GenerateDownloadZipPartInstances(paths, true);

        ExportDownloadExportInstancesToCsv(browseHandler.SelectedLocation, downloadExportInstances);
      }
    }
    private void Cleanup()
    {
      // Progress<T> posts each report through the synchronization context captured here, so
      // SendMessage runs on the thread that created it.
      var progress = new Progress<CECommon.Structures.ProgressMessage>(data => SendMessage(data));

      var paths = new List<string>();
      foreach (Workflow profile in ProfilesCollection.WorkflowProfiles.Where(p => !p.IsDefault))
      {
        if (!paths.Any(p => p.Equals(profile.ProcessResultPath, StringComparison.OrdinalIgnoreCase)))
        {
          paths.Add(profile.ProcessResultPath);
        }
      }
      // Only this helper receives the progress reporter; the report helpers are built without one.
      var helper = new CleanupHelper(_settings.DataBaseSettings, progress);
      // All three lists start empty, so a disabled category reaches helper.Cleanup as an empty
      // list rather than null.
      var downloadExportInstances = new List<DownloadExportInstance>();
      var downloadZipPartInstances = new List<DownloadExportInstance>();
      var workingFolderInstances = new List<WorkingFolderInstance>();

      // Example: with only IsCleanupWorking set, both export lists stay empty and only working
      // folders are handed on.
      if (Account.IsCleanupDownloadResults)
      {
        downloadExportInstances.AddRange(helper.GenerateDownloadExportInstances(paths, false));
        downloadZipPartInstances.AddRange(helper.GenerateDownloadZipPartInstances(paths, false));
      }
      if (Account.IsCleanupWorking)
      {
        workingFolderInstances.AddRange(helper.GenerateWorkingFolderInstances(_settings.FolderSettings.TempFolder, false));
      }
      // The temp folder is passed again here as well as to the working-folder scan.
      helper.Cleanup(workingFolderInstances, downloadExportInstances, downloadZipPartInstances, _settings.FolderSettings.TempFolder);
     }
    /// <summary>
    /// Writes one line per instance; the header order must match the interpolated row below, or the
    /// columns shift. StreamWriter(path) replaces any existing file.
    /// </summary>
    private void ExportDownloadExportInstancesToCsv(string csvFilePath, List<DownloadExportInstance> instances)
    {
      using (StreamWriter writer = new StreamWriter(csvFilePath))
      {
        // Write CSV header
        writer.WriteLine("Path,ProcessId,LastWriteTime,LastDownloadTime,LastDownloadUser,Size,CanDelete");

        // Write data 
        foreach (var instance in instances)
        {

          string pathEscaped = EscapeCsv(instance.Path);
          // A null ProcessId or LastDownloadTime becomes an empty field, and the column count
          // stays seven.
          string processId = instance.ProcessId.HasValue ? instance.ProcessId.Value.ToString() : "";
          // A fixed pattern and the invariant culture keep the timestamp layout the same on every
          // machine culture.
          string lastWriteTime = instance.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
          string lastDownloadTime = instance.LastDownloadTime.HasValue ? instance.LastDownloadTime.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : "";
          string lastDownloadUser = EscapeCsv(instance.LastDownloadUser);
          // Written as True or False in the CanDelete column, taken from IsDelete.
          string canDelete = instance.IsDelete.ToString();
          string size = instance.Size.ToString();

          writer.WriteLine($"{pathEscaped},{processId},{lastWriteTime},{lastDownloadTime},{lastDownloadUser},{size},{canDelete}");
        }
      }
    }
    /// <summary>
    /// Same approach as the export writer, with five columns and no download time or user.
    /// </summary>
    private void ExportWorkingFolderInstancesToCsv(string csvFilePath, List<WorkingFolderInstance> instances)
    {
      using (StreamWriter writer = new StreamWriter(csvFilePath))
      {
        // Write CSV header
        writer.WriteLine("Path,ProcessId,LastWriteTime,Size,CanDelete");

        // Write data 
        foreach (var instance in instances)
        {

          string pathEscaped = EscapeCsv(instance.Path);
          string processId = instance.ProcessId.HasValue ? instance.ProcessId.Value.ToString() : "";
          string lastWriteTime = instance.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
          string canDelete = instance.IsDelete.ToString();
          string size = instance.Size.ToString();

          writer.WriteLine($"{pathEscaped},{processId},{lastWriteTime},{size},{canDelete}");
        }
      }
    }
    /// <summary>
    /// Example: a,"b becomes "a,""b" with inner quotes doubled and the whole value wrapped. Null or
    /// empty values give an empty field.
    /// </summary>
    private string EscapeCsv(string value)
    {
      if (string.IsNullOrEmpty(value))
        return "";

      // If the value contains a comma or a quote, enclose it in double quotes and escape existing quotes
      if (value.Contains(",") || value.Contains("\"") || value.Contains("\n") || value.Contains("\r"))
      {
        value = value.Replace("\"", "\"\""); // Escape double quotes
        value = "\"" + value + "\""; // Enclose in double quotes
      }

      return value;
    }
    /// <summary>
    /// Only the Error type goes to SendError; every other progress type is shown as a normal
    /// message.
    /// </summary>
    private void SendMessage(CECommon.Structures.ProgressMessage message)
    {
      // If it is a status message send it to the message function. Otherwise send it to the error function.
      if (message.Type == CECommon.Structures.ProgressTypes.Error)
      {
        CECommonUI.MessageHandler.SendError(message.Text);
      }
      else
      {
        CECommonUI.MessageHandler.SendMessage(message.Text);
      }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        base.Dispose(true);
      }
    }
  }
}
