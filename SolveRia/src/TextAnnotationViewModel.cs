/*
 * Runs a test print for a text annotation profile on a background task. It passes the test file,
 * the profile, its annotation text and its counter file name to AnnotationTextPrinter.PrintText,
 * then opens the resulting file with the shell, reporting progress, cancellation and errors
 * through the message handler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CEActAnnotations;
using CEActAnnotations.Settings;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;

namespace SolveRia;

public class TextAnnotationViewModel : BaseAnnotationViewModel
{
    public TextAnnotationViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
    {
    }

    /// <summary>
    /// Because this is async void, errors surface only through the catch blocks below; IsBusy stays
    /// true until printing ends.
    /// </summary>
    protected override async void ProcessTestFile()
    {
        try
        {
            cts = new CancellationTokenSource();
            // Created before Task.Run, the Progress object posts reports through the context
            // current here, so SendMessage runs there.
            var progress = new Progress<ProgressMessage>(SendMessage);
            IsBusy = true;

            await Task.Run(() =>
            {
                var processor = new AnnotationTextPrinter(progress, 0, cts.Token);
                var medium = new Medium(TestFileName);
                // A profile that is not TextAnnotationSettings reaches PrintText as null through
                // the as cast.
                processor.PrintText(new WorkflowDocument(null, ""), medium, BaseSettings as TextAnnotationSettings, BaseSettings.AnnotationText, BaseSettings.CounterFileName, new AnnotationOutputData());
                IsBusy = false;

                // Opens medium.FileName with its associated application once printing returns.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = medium.FileName,
                    UseShellExecute = true
                });
            }, cts.Token);
        }
        catch (OperationCanceledException)
        {
            MessageHandler.SendMessage("Task cancelled");
        }
        catch (AggregateException agEx)
        {
            if (agEx.InnerException is OperationCanceledException)
            {
                MessageHandler.SendMessage("Task cancelled");
            }
            else
            {
                MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, agEx.Message);
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            MessageHandler.SendPopupError(Resources.Message_Error_ProcessingFile_Title, ex.Message);
        }
        finally
        {
            // Runs on every outcome, disposing the token source and clearing IsBusy.
            cts.Dispose();
            IsBusy = false;
        }
    }
}
