/*
 * Binds an advanced image-cleanup settings profile to the editor and runs a test cleanup on a
 * chosen image. Most properties forward straight to the profile and raise change notification.
 * Resolution correction and garbage removal each pack an on/off switch and a size into one
 * integer, where a negative value means off. The test run validates the profile, shows a progress
 * window on its own STA thread, runs the cleanup through the recognition engine, opens the
 * resulting file and reports the elapsed time.
 */
using CEActImageCleanup.Settings;
using CEActImageCleanup.Settings.Filters;
using CEActRecognition.Engines;
using CECommon;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SolveRia
{
  public class ImageCleanupAdvancedSettingsViewModel : SettingsProfileViewModel
  {
    public ImageCleanupAdvancedSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
    {
    }

    #region | Public Properties |

    public CleanupAdvancedSettings Settings
    {
      // The selected profile is cast directly, so this view model expects it to be a
      // CleanupAdvancedSettings.
      get => (CleanupAdvancedSettings)SelectedProfile;
      set { SelectedProfile = value; OnPropertyChanged(); }
    }
    public bool CorrectGeometricalDistortions
    {
      get => Settings.CorrectGeometricalDistortions;
      set { Settings.CorrectGeometricalDistortions = value; OnPropertyChanged(); }
    }
    public AdvancedCleanupOrientation CorrectOrientation
    {
      get => Settings.CorrectOrientation;
      set { Settings.CorrectOrientation = value; OnPropertyChanged(); }
    }
    public AdvancedCleanupBrightness EqualizeBrightness
    {
      get => Settings.EqualizeBrightness;
      set { Settings.EqualizeBrightness = value; OnPropertyChanged(); }
    }
    public bool CorrectResolution
    {
      // A negative stored value means the correction is off; zero or more means on.
      get => Settings.CorrectResolution >= 0;
      // Turning off stores -1 and turning on stores 0 through CorrectResolutionDpi, so switching
      // on resets any earlier DPI to 0.
      set { if (!value) { CorrectResolutionDpi = -1; } else { CorrectResolutionDpi = 0; } OnPropertyChanged(); }
    }
    public int CorrectResolutionDpi
    {
      // Clamps the -1 off marker to 0 so the DPI box never shows a negative number. For example, a
      // stored -1 reads as 0 and a stored 300 reads as 300.
      get => System.Math.Max(Settings.CorrectResolution, 0);
      set
      {
        // Writes and notifies only on a real change, so setting the same value twice raises no
        // event.
        if (Settings.CorrectResolution != value)
        {
          Settings.CorrectResolution = value;
          OnPropertyChanged();
        }
      }
    }
    public bool RemoveGarbage
    {
      get => Settings.RemoveGarbage >= 0;
      // Uses the same scheme as CorrectResolution: off stores -1 and on stores 0 in RemoveGarbage.
      set { if (!value) { RemoveGarbageSize = -1; } else { RemoveGarbageSize = 0; } OnPropertyChanged(); }
    }
    public int RemoveGarbageSize
    {
      // Reads -1 as 0, like CorrectResolutionDpi. Unlike that setter, this one writes and notifies
      // even when the value is unchanged.
      get => System.Math.Max(Settings.RemoveGarbage, 0);
      set { Settings.RemoveGarbage = value; OnPropertyChanged(); }
    }
    public bool RemoveMotionBlur
    {
      get => Settings.RemoveMotionBlur;
      set { Settings.RemoveMotionBlur = value; OnPropertyChanged(); }
    }
    public bool CropImage
    {
      get => Settings.CropImage;
      set { Settings.CropImage = value; OnPropertyChanged(); }
    }
    public bool DeskewImage
    {
      get => Settings.DeskewImage;
      set { Settings.DeskewImage = value; OnPropertyChanged(); }
    }
    public bool EnhanceLocalContrast
    {
      get => Settings.EnhanceLocalContrast;
      set { Settings.EnhanceLocalContrast = value; OnPropertyChanged(); }
    }
    public bool InvertImage
    {
      get => Settings.InvertImage;
      set { Settings.InvertImage = value; OnPropertyChanged(); }
    }
    public bool SmoothTexture
    {
      get => Settings.SmoothTexture;
      set { Settings.SmoothTexture = value; OnPropertyChanged(); }
    }
    public bool ConvertToBw
    {
      get => Settings.ConvertToBw.IsEnabled;
      set { Settings.ConvertToBw.IsEnabled = value; OnPropertyChanged(); }
    }
    public bool EnableDithering
    {
      // Dithering reads as on only while black-and-white conversion is on, whatever the stored
      // flag holds.
      get => ConvertToBw && Settings.ConvertToBw.EnableDithering;
      // With conversion off, the stored flag is forced to false.
      set { Settings.ConvertToBw.EnableDithering = value && ConvertToBw; OnPropertyChanged(); }
    }
    public bool RemoveObjects
    {
      get => Settings.RemoveObjects.IsEnabled;
      set { Settings.RemoveObjects.IsEnabled = value; OnPropertyChanged(); }
    }
    public CleanupRemoveObjectsColors RemoveObjectsColor
    {
      get => Settings.RemoveObjects.Color;
      set { Settings.RemoveObjects.Color = value; OnPropertyChanged(); }
    }
    public CleanupRemoveObjectsModes RemoveObjectsMode
    {
      get => Settings.RemoveObjects.Mode;
      set { Settings.RemoveObjects.Mode = value; OnPropertyChanged(); }
    }
    public bool RemoveNoise
    {
      get => Settings.NoiseRemoval.IsEnabled;
      set { Settings.NoiseRemoval.IsEnabled = value; OnPropertyChanged(); }
    }
    public CleanupNoiseModels RemoveNoiseModel
    {
      get => Settings.NoiseRemoval.NoiseModel;
      set { Settings.NoiseRemoval.NoiseModel = value; OnPropertyChanged(); }
    }
    public bool RemoveNoiseHasLargeCharacters
    {
      get => Settings.NoiseRemoval.HasLargeCharacters;
      set { Settings.NoiseRemoval.HasLargeCharacters = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// Each list gives value and description pairs for one enum, used to fill the matching choice
    /// lists.
    /// </summary>
    public IEnumerable<KeyValuePair<string, string>> OrientationsList => EnumHelper.GetAllValuesAndDescriptions<AdvancedCleanupOrientation>();
    public IEnumerable<KeyValuePair<string, string>> EqualizeBrightnessList => EnumHelper.GetAllValuesAndDescriptions<AdvancedCleanupBrightness>();
    public IEnumerable<KeyValuePair<string, string>> NoiseModelsList => EnumHelper.GetAllValuesAndDescriptions<CleanupNoiseModels>();
    public IEnumerable<KeyValuePair<string, string>> RemoveObjectsColorsList => EnumHelper.GetAllValuesAndDescriptions<CleanupRemoveObjectsColors>();
    public IEnumerable<KeyValuePair<string, string>> RemoveObjectsModesList => EnumHelper.GetAllValuesAndDescriptions<CleanupRemoveObjectsModes>();
    #endregion

    #region | Overrides |
    protected override void BrowseTestFile()
    {
      var dialog = new BrowseHandler();
      dialog.DefaultFilter = "Image Files (*.jpg *.tif *.png)|*.jpg;*.jpeg;*.tif;*.tiff;*.png";
      // Browsing starts in the current test file's folder when that folder still exists.
      if (!string.IsNullOrWhiteSpace(TestFileName) && Directory.Exists(Path.GetDirectoryName(TestFileName))) { dialog.InitialDirectory = Path.GetDirectoryName(TestFileName); }
      if (dialog.OpenFileDialog())
      {
        TestFileName = dialog.SelectedLocation;
      }
    }
    protected override void ProcessTestFile()
    {
      try
      {
        // A fresh token source is created for each run and disposed in the finally block once the
        // run ends.
        cts = new CancellationTokenSource();
        // Progress messages from the engine are forwarded through SendMessage.
        var progressIndicator = new Progress<ProgressMessage>(data =>
        {
          SendMessage(data);
        });
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        // Validation runs first. Only the first error is shown, and no cleanup happens if any
        // error is found.
        var validationResults = Settings.Validate(null);
        if (validationResults.Count > 0)
        {
          MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, validationResults[0].ErrString);
        }
        else
        {
          // The progress window runs on its own background STA thread. This thread waits on the
          // handle until it is signalled before using progWindow.
          _progressWindowWaitHandle = new AutoResetEvent(false);
          var progressWindowThread = new Thread(ShowProgWindow);
          progressWindowThread.SetApartmentState(ApartmentState.STA);
          progressWindowThread.IsBackground = true;
          progressWindowThread.Start();
          _progressWindowWaitHandle.WaitOne();
          progWindow.UpdateProgress("Performing cleanup ...", 0, MaxProgressUpdates);

          // The cleanup runs on the current thread and returns the path of the output file, which
          // is then opened with its default application.
          var processFile = new OcrEngineAbbyy(progressIndicator, 0, cts.Token).PerformCleanupTest(TestFileName, Settings);
          // progWindow belongs to the other thread, so it is closed through its Dispatcher.
          progWindow.Dispatcher.Invoke(progWindow.Close);

          Process.Start(new ProcessStartInfo { FileName = processFile, UseShellExecute = true });
        }
        stopwatch.Stop();
        // Also runs after failed validation. The elapsed time is shown in seconds; for example,
        // 2500 ms becomes 2.5.
        MessageHandler.SendPopupMessage(Resources.Message_TestCompleted_Title, string.Format(Resources.Message_RecognitionCompleted, (float)stopwatch.ElapsedMilliseconds / 1000));
      }
      catch (OperationCanceledException)
      {
        MessageHandler.SendMessage("Task cancelled");
        // The null-conditional call covers the case where no window has been created yet.
        progWindow?.Dispatcher.Invoke(progWindow.Close);
      }
      catch (AggregateException aggregateException)
      {
        progWindow?.Dispatcher.Invoke(progWindow.Close);
        // A cancellation wrapped in an AggregateException is reported like a direct cancellation.
        // Any other inner failure gets an error popup with the outer exception's message.
        if (aggregateException.InnerException is OperationCanceledException)
          MessageHandler.SendMessage("Task cancelled");
        else
          MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, aggregateException.Message);
      }
      catch (Exception ex)
      {
        progWindow?.Dispatcher.Invoke(progWindow.Close);
        MessageHandler.SendPopupError(Resources.Message_Error_RecognizingFile_Title, ex.Message);
      }
      finally
      {
        // Runs on every path, so the token source is released and IsBusy is cleared even after an
        // error or cancellation.
        cts.Dispose();
        IsBusy = false;
      }
    }
    #endregion
  }
}
