/*
 * Exposes a BaseAnnotationSettings profile to WPF bindings. Most properties read and write one
 * field of the profile returned by BaseSettings and raise a change notification under their own
 * name, so the profile holds the state and this class keeps only a cached command of its own.
 * Read-only properties list enum entries through EnumHelper. Two file dialogs fill the counter
 * file and test file paths. ComposeContextMenu appends a submenu of annotation field placeholders
 * after the base fields, and TextAnnotationViewModel derives from this class to run the test
 * print.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CEActAnnotations.Settings;
using CECommon;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using SolveRia.Properties;
using Telerik.Windows.Controls;

namespace SolveRia;

public abstract class BaseAnnotationViewModel : SettingsProfileViewModel
{
    public BaseAnnotationViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
    {
    }

    public BaseAnnotationSettings BaseSettings
    {
        // The cast throws InvalidCastException when the selected profile is another settings type.
        // A null profile passes through as null, and the wrapper properties below then fail on
        // access.
        get => (BaseAnnotationSettings)SelectedProfile;
        set
        {
            SelectedProfile = value;
            // Replacing the profile changes what every wrapper property returns, hence one broad
            // notification rather than a named one.
            OnPropertyChanged("");
        }
    }

    /// <summary>
    /// Rotation and RotationEnum share BaseSettings.Rotation, yet each setter notifies only its own
    /// name, so a binding on the other one does not refresh by itself.
    /// </summary>
    public int Rotation
    {
        get => BaseSettings.Rotation;
        set
        {
            BaseSettings.Rotation = value;
            OnPropertyChanged(nameof(Rotation));
        }
    }

    public int MarginBottom
    {
        get => BaseSettings.MarginBottom;
        set
        {
            BaseSettings.MarginBottom = value;
            OnPropertyChanged(nameof(MarginBottom));
        }
    }

    public int MarginTop
    {
        get => BaseSettings.MarginTop;
        set
        {
            BaseSettings.MarginTop = value;
            OnPropertyChanged(nameof(MarginTop));
        }
    }

    public int MarginLeft
    {
        get => BaseSettings.MarginLeft;
        set
        {
            BaseSettings.MarginLeft = value;
            OnPropertyChanged(nameof(MarginLeft));
        }
    }

    public int MarginRight
    {
        get => BaseSettings.MarginRight;
        set
        {
            BaseSettings.MarginRight = value;
            OnPropertyChanged(nameof(MarginRight));
        }
    }

    public BaseAnnotationSettings.Rotations RotationEnum
    {
        // Only 0, 90, 180 and 270 map to a named value. Any other stored angle, such as 45, reads
        // as _0 while the stored value stays 45.
        get => BaseSettings.Rotation switch
        {
            0 => BaseAnnotationSettings.Rotations._0,
            90 => BaseAnnotationSettings.Rotations._90,
            180 => BaseAnnotationSettings.Rotations._180,
            270 => BaseAnnotationSettings.Rotations._270,
            _ => BaseAnnotationSettings.Rotations._0
        };
        set
        {
            // A value outside the four named cases matches no branch and leaves the stored angle
            // as it was, yet the notification below still fires.
            switch (value)
            {
                case BaseAnnotationSettings.Rotations._0:
                    BaseSettings.Rotation = 0;
                    break;
                case BaseAnnotationSettings.Rotations._90:
                    BaseSettings.Rotation = 90;
                    break;
                case BaseAnnotationSettings.Rotations._180:
                    BaseSettings.Rotation = 180;
                    break;
                case BaseAnnotationSettings.Rotations._270:
                    BaseSettings.Rotation = 270;
                    break;
            }

            OnPropertyChanged("RotationEnum");
        }
    }

    public PageLocations PageLocation
    {
        get => BaseSettings.PageLocation;
        set
        {
            BaseSettings.PageLocation = value;
            OnPropertyChanged(nameof(PageLocation));
        }
    }

    public DocumentLocations DocumentLocation
    {
        get => BaseSettings.DocumentLocation;
        set
        {
            BaseSettings.DocumentLocation = value;
            OnPropertyChanged(nameof(DocumentLocation));
        }
    }

    public string AnnotationText
    {
        get => BaseSettings.AnnotationText;
        set
        {
            BaseSettings.AnnotationText = value;
            OnPropertyChanged(nameof(AnnotationText));
        }
    }

    public float Height
    {
        get => BaseSettings.Height;
        set
        {
            BaseSettings.Height = value;
            OnPropertyChanged(nameof(Height));
        }
    }

    public float Width
    {
        get => BaseSettings.Width;
        set
        {
            BaseSettings.Width = value;
            OnPropertyChanged(nameof(Width));
        }
    }

    public int LocX
    {
        get => BaseSettings.LocX;
        set
        {
            BaseSettings.LocX = value;
            OnPropertyChanged(nameof(LocX));
        }
    }

    public int LocY
    {
        get => BaseSettings.LocY;
        set
        {
            BaseSettings.LocY = value;
            OnPropertyChanged(nameof(LocY));
        }
    }

    public int BorderTop
    {
        get => BaseSettings.BorderTop;
        set
        {
            BaseSettings.BorderTop = value;
            OnPropertyChanged(nameof(BorderTop));
        }
    }

    public int BorderLeft
    {
        get => BaseSettings.BorderLeft;
        set
        {
            BaseSettings.BorderLeft = value;
            OnPropertyChanged(nameof(BorderLeft));
        }
    }

    public int BorderRight
    {
        get => BaseSettings.BorderRight;
        set
        {
            BaseSettings.BorderRight = value;
            OnPropertyChanged(nameof(BorderRight));
        }
    }

    public int BorderBottom
    {
        get => BaseSettings.BorderBottom;
        set
        {
            BaseSettings.BorderBottom = value;
            OnPropertyChanged(nameof(BorderBottom));
        }
    }

    public string CounterFileName
    {
        get => BaseSettings.CounterFileName;
        set
        {
            BaseSettings.CounterFileName = value;
            OnPropertyChanged(nameof(CounterFileName));
        }
    }

    public bool CounterFileAddMissingKey
    {
        get => BaseSettings.CounterFileAddMissingKey;
        set
        {
            BaseSettings.CounterFileAddMissingKey = value;
            OnPropertyChanged(nameof(CounterFileAddMissingKey));
        }
    }

    /// <summary>
    /// Bound under a shorter name but stored as the minimum length of counter values.
    /// </summary>
    public int CounterFileValueLength
    {
        get => BaseSettings.CounterFileMinValueLength;
        set
        {
            BaseSettings.CounterFileMinValueLength = value;
            OnPropertyChanged(nameof(CounterFileValueLength));
        }
    }

    public string CounterFileExtractionFieldName
    {
        // Returns the list entry equal to the stored name ignoring case, so the result takes the
        // list's spelling. A stored "invoice" with an entry "Invoice" returns "Invoice"; a blank
        // stored name or no match gives null.
        get => ExtractionFieldNamesList.FirstOrDefault(p => !string.IsNullOrWhiteSpace(BaseSettings.CounterFileExtractionFieldName) && p.Equals(BaseSettings.CounterFileExtractionFieldName, StringComparison.InvariantCultureIgnoreCase));
        set
        {
            // The comparison is ordinal, so a change only in letter case is still written and
            // notified, while an identical value raises nothing.
            if (value != BaseSettings.CounterFileExtractionFieldName)
            {
                BaseSettings.CounterFileExtractionFieldName = value;
                OnPropertyChanged(nameof(CounterFileExtractionFieldName));
            }
        }
    }

    public List<string> ExtractionFieldNamesList => new List<string>().Distinct().ToList();

    public AnnotationCounterOptions CounterOption
    {
        get => BaseSettings.CounterOption;
        set
        {
            BaseSettings.CounterOption = value;
            OnPropertyChanged(nameof(CounterOption));
        }
    }

    public CounterFileTypes CounterFileType
    {
        get => BaseSettings.CounterFileType;
        set
        {
            BaseSettings.CounterFileType = value;
            OnPropertyChanged(nameof(CounterFileType));
            // ExtractionFieldVisibility is derived from CounterFileType and has no setter, so its
            // change is announced here.
            OnPropertyChanged(nameof(ExtractionFieldVisibility));
        }
    }

    /// <summary>
    /// Any counter file type other than the enum's default value shows the extraction field; the
    /// default collapses it.
    /// </summary>
    public Visibility ExtractionFieldVisibility => CounterFileType != default(CEActAnnotations.Settings.CounterFileTypes) ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// Each of these lists is rebuilt through EnumHelper on every read.
    /// </summary>
    public IEnumerable<KeyValuePair<string, string>> AnnotationCounterOptions => EnumHelper.GetAllValuesAndDescriptions<AnnotationCounterOptions>();

    public IEnumerable<KeyValuePair<string, string>> CounterFileTypes => EnumHelper.GetAllValuesAndDescriptions<CounterFileTypes>();

    public IEnumerable<KeyValuePair<string, string>> DocumentLocations => EnumHelper.GetAllValuesAndDescriptions<DocumentLocations>();

    public IEnumerable<KeyValuePair<string, string>> PageLocations => EnumHelper.GetAllValuesAndDescriptions<PageLocations>();

    public IEnumerable<KeyValuePair<string, string>> RotationsList => EnumHelper.GetAllValuesAndDescriptions<BaseAnnotationSettings.Rotations>();

    private DelegateCommand browseCounterFileCommand;
    /// <summary>
    /// Built on first access and cached in the field, so every binding gets the same command. It
    /// can always execute and ignores its parameter.
    /// </summary>
    public DelegateCommand BrowseCounterFileCommand => browseCounterFileCommand ??= new DelegateCommand(p => BrowseCounterFile(), p => true);

    private void BrowseCounterFile()
    {
        // Filter and default extension limit the dialog to text files.
        var openDialog = new BrowseHandler
        {
            DefaultExtension = ".txt",
            DefaultFilter = "Text documents (.txt)|*.txt"
        };

        // Starts in the current counter file's folder only when the name is set and that folder
        // exists. A root path yields no directory name and fails the check, leaving the dialog's
        // own starting folder.
        if (!string.IsNullOrWhiteSpace(CounterFileName) && Directory.Exists(Path.GetDirectoryName(CounterFileName)))
        {
            openDialog.InitialDirectory = Path.GetDirectoryName(CounterFileName);
        }

        if (openDialog.OpenFileDialog())
        {
            // Assigning through the property raises the CounterFileName notification. A cancelled
            // dialog leaves the name untouched.
            CounterFileName = openDialog.SelectedLocation;
        }
    }

    /// <summary>
    /// Same flow as BrowseCounterFile, limited to PDF files and writing TestFileName instead.
    /// </summary>
    protected override void BrowseTestFile()
    {
        var openDialog = new BrowseHandler
        {
            DefaultFilter = "pdf documents (.pdf)|*.pdf"
        };

        if (!string.IsNullOrWhiteSpace(TestFileName) && Directory.Exists(Path.GetDirectoryName(TestFileName)))
        {
            openDialog.InitialDirectory = Path.GetDirectoryName(TestFileName);
        }

        if (openDialog.OpenFileDialog())
        {
            TestFileName = openDialog.SelectedLocation;
        }
    }

    public override void ComposeContextMenu()
    {
        // Base menu fields come first, with the base method's four options all switched off.
        base.ComposeContextMenuFields(false, false, false, false);
        ContextMenuItems.Add(new ContextMenuItem(true));
        // Parent item keyed FIELDSANNOTATION with a caption from the resources and no command
        // passed.
        var annotationfieldsMenu = new ContextMenuItem("FIELDSANNOTATION", Resources.Message_AnnotationFields, null, true);

        foreach (var dataPropertyItem in EnumHelper.GetAllValuesAndDescriptions<CEFieldsAnnotation>())
        {
            // Tripled braces in the interpolated strings yield literal braces around the value, so
            // an entry with value Page gets the key FIELDSANNOTATION{Page} and the caption {Page}.
            // Each sub item runs RunContextCommand.
            annotationfieldsMenu.SubItems.Add(new ContextMenuItem($"FIELDSANNOTATION{{{dataPropertyItem.Value}}}", $"{{{dataPropertyItem.Value}}}", RunContextCommand,
                true));
        }

        // The submenu is added after all its sub items, as the last entry of the menu.
        ContextMenuItems.Add(annotationfieldsMenu);
    }
}
