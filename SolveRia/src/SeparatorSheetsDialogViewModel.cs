/*
 * Drives a dialog that turns a barcode type, barcode text and document type into a separator-sheet
 * PDF. Generating builds a file name from the sanitized document type and text inside a Separators
 * folder under the loaded project, creating the folder if needed. If that file exists the user
 * confirms the overwrite, then the sheet is generated and opened with the shell, and any error is
 * shown in a popup. A second command opens the folder itself.
 */
using CEActAnnotations;
using CEActAnnotations.Settings;
using CECommon;
using CECommonUI;
using SolveRia.Properties;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;

namespace SolveRia;

public class SeparatorSheetsDialogViewModel : ViewModelBase
{
    #region Separator Sheets
    #region Properties
    private AnnotationBarcodeTypes barcodeType;
    private string barcodeText;
    private string documentType;
    /// <summary>
    /// Lazily filled with the five barcode types offered in the dialog; the default CODE_39 is
    /// among them so the selector starts on a listed item.
    /// </summary>
    private ObservableCollection<AnnotationBarcodeTypes> barcodeTypesList;

    public AnnotationBarcodeTypes BarcodeType
    {
        get
        {
            return barcodeType;
        }
        set
        {
            barcodeType = value;
            OnPropertyChanged("BarcodeType");
        }
    }
    public string BarcodeText
    {
        get
        {
            return barcodeText;
        }
        set
        {
            barcodeText = value;
            OnPropertyChanged("BarcodeText");
        }
    }
    public string DocumentType
    {
        get
        {
            return documentType;
        }
        set
        {
            documentType = value;
            OnPropertyChanged("DocumentType");
        }
    }
    public ObservableCollection<AnnotationBarcodeTypes> BarcodeTypesList
    {
        get
        {
            if (barcodeTypesList == null)
            {
                barcodeTypesList = new ObservableCollection<AnnotationBarcodeTypes>
                {
                    AnnotationBarcodeTypes.QR_CODE,
                    AnnotationBarcodeTypes.CODE_128,
                    AnnotationBarcodeTypes.CODE_39,
                    AnnotationBarcodeTypes.DATAMATRIX,
                    AnnotationBarcodeTypes.PDF_417,
                };
            }
            return barcodeTypesList;
        }
    }
    #endregion
    /// <summary>
    /// Defaults give a usable sheet immediately: Generate without edits writes
    /// Separator_DOCUMENT_111111.pdf.
    /// </summary>
    public SeparatorSheetsDialogViewModel()
    {
        BarcodeType = AnnotationBarcodeTypes.CODE_39;
        BarcodeText = "111111";
        DocumentType = "DOCUMENT";
    }

    #region Commands
    DelegateCommand generateSeparatorCommand;
    DelegateCommand openSeparatorFolderCommand;
    public DelegateCommand GenerateSeparatorCommand
    {
        get
        {
            if (generateSeparatorCommand == null)
            {
                generateSeparatorCommand = new DelegateCommand(
                (p) =>
                {
                    GenerateSeparator();
                },
                (p) =>
                {
                    return true;
                }
                );
            }
            return generateSeparatorCommand;
        }
    }
    public DelegateCommand OpenSeparatorFolderCommand
    {
        get
        {
            if (openSeparatorFolderCommand == null)
            {
                openSeparatorFolderCommand = new DelegateCommand(
                (p) =>
                {
                    OpenSeparatorFolder();
                },
                (p) =>
                {
                    return true;
                }
                );
            }
            return openSeparatorFolderCommand;
        }
    }
    protected void GenerateSeparator()
    {
        try
        {
            var separatorFolder = Path.Combine(Global.LoadedProjectFolder, "Separators");
            if (!Directory.Exists(separatorFolder))
            {
                Directory.CreateDirectory(separatorFolder);
            }
            var overwrite = true;
            // Invalid file-name characters are stripped only for the path; the generator still
            // gets the raw text. For example text "A/B" gives Separator_DOCUMENT_AB.pdf, and text
            // made only of invalid characters gives Separator_DOCUMENT_.pdf.
            var separatorFile = Path.Combine(separatorFolder, "Separator_" + RemoveInvalidPathChars(documentType) + '_' + RemoveInvalidPathChars(barcodeText) + ".pdf");
            if (File.Exists(separatorFile))
            {
                // Declining the confirmation leaves the existing file untouched and skips both
                // generation and opening.
                overwrite = MessageHandler.SendConfirm(Resources.SeparatorSheets_GenerateSeparatorSheet, Resources.SeparatorSheets_SeparatorFileExists);
            }
            if (overwrite)
            {
                SeparatorSheetGenerator s = new SeparatorSheetGenerator();
                s.GenerateSeparator(barcodeType, barcodeText, documentType, separatorFile);
                // UseShellExecute lets the system's default PDF handler open the file.
                Process.Start(new ProcessStartInfo { FileName = separatorFile, UseShellExecute = true });
            }
        }
        catch (Exception ex)
        {
            // Failures anywhere above, including folder creation and launching the viewer, end
            // here with the exception message in the popup.
            MessageHandler.SendPopupError(Resources.Message_GenerateSeparator_Title, string.Format(Resources.Message_Error_GenerateSeparator, ex.Message));
        }
    }

    private void OpenSeparatorFolder()
    {
        // The folder is created first so the shell is always handed an existing directory to open.
        var separatorFolder = Path.Combine(Global.LoadedProjectFolder, "Separators");
        if (!Directory.Exists(separatorFolder))
        {
            Directory.CreateDirectory(separatorFolder);
        }
        Process.Start(new ProcessStartInfo { FileName = separatorFolder, UseShellExecute = true });
    }
    /// <summary>
    /// Builds a new string from the characters of s that are not in the platform's invalid
    /// file-name set, keeping their order.
    /// </summary>
    private string RemoveInvalidPathChars(string s)
    {
        string s1 = "";
        var invalidChar = Path.GetInvalidFileNameChars();
        foreach (var c in s)
        {
            if (!invalidChar.Contains(c))
            {
                s1 = s1 + c;
            }
        }
        return s1;
    }
    #endregion
    #endregion
}
