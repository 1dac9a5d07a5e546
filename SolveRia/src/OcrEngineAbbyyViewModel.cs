/*
 * Binds the Abbyy OCR engine options of one OCR profile to the UI. Most properties pass straight
 * through to EngineSettings, which is the base Settings object cast to OcrEngineAbbyySettings, and
 * raise a change notification after writing. Three options (deskewed coordinates, preview image
 * and export quality) live instead on the parent view model's BaseSettings, so this view model
 * depends on its parent's type. The dictionary choice is shown as a list headed by a "<None>"
 * placeholder, which stands for a null dictionary in the settings. A lazily built command opens a
 * file dialog and stores the chosen patterns file through the same property the UI binds to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CECommon.Settings;
using CECommonUI;
using CECommon;
using CEActRecognition.Settings;
using CECommon.Interfaces;
using CECommon.Structures;
using Telerik.Windows.Controls;
using System.IO;
using FREngine;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CEImport.Settings;
using Dictionary = VeltaRio.Settings.ExtractionTypes.Dictionary;

namespace SolveRia
{
    public class OcrEngineAbbyyViewModel : OcrEngineBaseViewModel
    {
        #region Properties
        /// <summary>
        /// Selector for the barcode profile included in the OCR profile; it is built once in the
        /// constructor from the parent's profile.
        /// </summary>
        public ProfileStringSelectViewModel IncludedBarcodeSettingsVm { get; set; }
        public override OcrEngineTypes OcrEngineType { get { return OcrEngineTypes.Abbyy; } }

        /// <summary>
        /// A direct cast of the base Settings, so it throws InvalidCastException if the settings
        /// object belongs to another engine type.
        /// </summary>
        public OcrEngineAbbyySettings EngineSettings { get { return (OcrEngineAbbyySettings)this.Settings; } set { this.Settings = value; base.OnPropertyChanged("EngineSettings"); } }

        public AbbyyProfiles AbbyyProfile
        {
            get { return EngineSettings.AbbyyProfile; }
            set
            {
                EngineSettings.AbbyyProfile = value;
                base.OnPropertyChanged("AbbyyProfile");
            }
        }

        public string WordSepExcludedChars
        {
            get { return EngineSettings.WordSepExcludedChars; }
            set
            {
                // Surrounding whitespace is trimmed before storing, so " ,; " is saved as ",;"; a
                // null value stays null through the ?. operator.
                EngineSettings.WordSepExcludedChars = value?.Trim();
                base.OnPropertyChanged("WordSepExcludedChars");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> EngineTypesList
        {
            // Lists every BarcodeEngineTypes value with its description, not the OCR engine types.
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<BarcodeEngineTypes>();
            }
        }

        public bool AllowWordsFromDictionaryOnly
        {
            get { return EngineSettings.AllowWordsFromDictionaryOnly; }
            set { EngineSettings.AllowWordsFromDictionaryOnly = value; base.OnPropertyChanged("AllowWordsFromDictionaryOnly"); }
        }

        public string OcrPatternsFile
        {
            get { return EngineSettings.OcrPatternsFile; }
            set
            {
                // A blank value is always written and notified; a non-blank one is written only
                // when it differs from the stored path by ordinal, case-sensitive comparison.
                if (string.IsNullOrWhiteSpace(value) || !EngineSettings.OcrPatternsFile.Equals(value))
                {
                    EngineSettings.OcrPatternsFile = value;
                    base.OnPropertyChanged("OcrPatternsFile");
                }
            }
        }

        public bool UseOcrPatternsFileOnly
        {
            get { return EngineSettings.UseOcrPatternsFileOnly; }
            set { EngineSettings.UseOcrPatternsFileOnly = value; base.OnPropertyChanged("UseOcrPatternsFileOnly"); }
        }

        public bool StoreCharInfo
        {
            get { return EngineSettings.StoreCharInfo; }
            set { EngineSettings.StoreCharInfo = value; base.OnPropertyChanged("StoreCharInfo"); }
        }

        public bool OptimizeAmounts
        {
            get { return EngineSettings.OptimizeAmounts; }
            set { EngineSettings.OptimizeAmounts = value; base.OnPropertyChanged("OptimizeAmounts"); }
        }

        public bool IsEnlargeWords
        {
            get { return EngineSettings.IsEnlargeWords; }
            set { EngineSettings.IsEnlargeWords = value; base.OnPropertyChanged("IsEnlargeWords"); }
        }

        public bool IgnoreSeparators
        {
            get { return EngineSettings.IgnoreSeparators; }
            set { EngineSettings.IgnoreSeparators = value; base.OnPropertyChanged("IgnoreSeparators"); }
        }

        public PreferExistingTextLogic PreferExistingText
        {
            get { return EngineSettings.PreferExistingText; }
            set { EngineSettings.PreferExistingText = value; base.OnPropertyChanged("PreferExistingText"); }
        }

        public IEnumerable<KeyValuePair<string, string>> PreferExistingTextLogicList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<PreferExistingTextLogic>();
            }
        }

        public WordSepLogic WordSepLogic
        {
            get { return EngineSettings.WordSepLogic; }
            set { EngineSettings.WordSepLogic = value; base.OnPropertyChanged("WordSepLogic"); }
        }

        public IEnumerable<KeyValuePair<string, string>> WordSepLogicList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<WordSepLogic>();
            }
        }

        public bool RecognizeGeneratedFiles
        {
            get { return EngineSettings.RecognizeGeneratedFiles; }
            set { EngineSettings.RecognizeGeneratedFiles = value; base.OnPropertyChanged("RecognizeGeneratedFiles"); }
        }

        public bool IsExportFrDocument
        {
            get { return EngineSettings.IsExportFrDocument; }
            set { EngineSettings.IsExportFrDocument = value; base.OnPropertyChanged("IsExportFrDocument"); }
        }

        /// <summary>
        /// Cache for DictionariesList; it is built on the first read and kept for the life of this
        /// view model.
        /// </summary>
        private List<BaseDataset> dictionariesList = null;

        public BaseDataset SelectedDictionary
        {
            get
            {
                // A null dictionary in the settings is shown as the first list entry, which is the
                // "<None>" placeholder.
                if (this.EngineSettings.Dictionary == null)
                {
                    return this.DictionariesList.First();
                }
                else
                {
                    return this.EngineSettings.Dictionary;
                }
            }
            set
            {
                if (this.EngineSettings.Dictionary != value)
                {
                    // Selecting the placeholder clears the dictionary. Any other item is stored
                    // through an as-cast, so a BaseDataset that is not a Dictionary is also stored
                    // as null.
                    if (value.Name.Equals("<None>"))
                    {
                        this.EngineSettings.Dictionary = null;
                    }
                    else
                    {
                        this.EngineSettings.Dictionary = value as Dictionary;
                    }
                    base.OnPropertyChanged("SelectedDictionary");
                }
            }
        }

        public List<BaseDataset> DictionariesList
        {
            get
            {
                if (this.dictionariesList == null)
                {
                    // A snapshot of the shared dictionaries; dictionaries added to
                    // DatabasesCollection later do not appear in this cached list.
                    this.dictionariesList = DatabasesCollection.Dictionaries.ToList();
                    // The placeholder goes in at index 0, which SelectedDictionary relies on when
                    // it returns First() for a null setting.
                    this.dictionariesList.Insert(0, new Dictionary() { Name = "<None>" });
                }
                return this.dictionariesList;
            }
        }

        public bool WriteDeskewedCoordinates
        {
            // Stored on the parent's BaseSettings rather than in the engine settings; if Parent is
            // not a RecognitionSettingsViewModel, the as-cast yields null and the member access
            // throws.
            get { return (this.Parent as RecognitionSettingsViewModel).BaseSettings.WriteDeskewedCoordinates; }
            set
            {
                (this.Parent as RecognitionSettingsViewModel).BaseSettings.WriteDeskewedCoordinates = value;
                base.OnPropertyChanged("WriteDeskewedCoordinates");
            }
        }

        public bool CreatePreviewImage
        {
            get { return (this.Parent as RecognitionSettingsViewModel).BaseSettings.CreatePreviewImage; }
            set
            {
                (this.Parent as RecognitionSettingsViewModel).BaseSettings.CreatePreviewImage = value;
                base.OnPropertyChanged("CreatePreviewImage");
            }
        }

        public ValidationExportQualities ExportQuality
        {
            get { return (this.Parent as RecognitionSettingsViewModel).BaseSettings.ValidationExportQuality; }
            set
            {
                (this.Parent as RecognitionSettingsViewModel).BaseSettings.ValidationExportQuality = value;
                base.OnPropertyChanged("ExportQuality");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ExportQualityList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ValidationExportQualities>();
            }
        }

        private DelegateCommand browseOcrPatternsFileCommand = null;
        public DelegateCommand BrowseOcrPatternsFileCommand
        {
            get
            {
                if (this.browseOcrPatternsFileCommand == null)
                {
                    // Created once on first access and reused after that; the can-execute delegate
                    // always returns true.
                    this.browseOcrPatternsFileCommand = new DelegateCommand((object p) =>
                           {
                               this.BrowseOcrPatternsFile();
                           }, (object p) => { return true; });
                }
                return this.browseOcrPatternsFileCommand;
            }
        }

        public IEnumerable<KeyValuePair<string, string>> AbbyyProfilesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<AbbyyProfiles>();
            }
        }
        #endregion

        #region Ctor
        public OcrEngineAbbyyViewModel(OcrEngineAbbyySettings selectedEngine, TreeViewItemViewModel parent) : base(selectedEngine, parent)
        {
            // Requires parent to be an OcrSettingsViewModel whose SelectedProfile is OcrSettings,
            // because both as-cast results are dereferenced. The selector edits that profile's
            // IncludedBarcodeSettings.
            IncludedBarcodeSettingsVm = new ProfileStringSelectViewModel("Included Barcode Settings", ProfilesCollection.BarcodeSettingsProfiles,
                                               ((parent as OcrSettingsViewModel).SelectedProfile as OcrSettings).IncludedBarcodeSettings, typeof(BarcodeSettingsViewModel), (parent as OcrSettingsViewModel).SelectedProfile as OcrSettings, this);
        }
        #endregion

        #region Methods
        private void BrowseOcrPatternsFile()
        {
            BrowseHandler bh = new BrowseHandler();
            // The dialog opens in the folder of the current patterns file only when that folder
            // exists; otherwise BrowseHandler keeps its own starting folder.
            if (!string.IsNullOrWhiteSpace(this.OcrPatternsFile) && Directory.Exists(Path.GetDirectoryName(this.OcrPatternsFile)))
            {
                bh.InitialDirectory = Path.GetDirectoryName(this.OcrPatternsFile);
            }
            bh.DefaultExtension = ".ptn";
            bh.DefaultFilter = "Ocr Patterns File (.ptn)|*.ptn";

            if (!string.IsNullOrWhiteSpace(this.OcrPatternsFile) && Directory.Exists(Path.GetDirectoryName(this.OcrPatternsFile)))
            {
                bh.InitialDirectory = Path.GetDirectoryName(this.OcrPatternsFile);
            }

            // Assigning through OcrPatternsFile rather than the settings object raises the change
            // notification; a cancelled dialog leaves the path unchanged.
            if (bh.OpenFileDialog()) this.OcrPatternsFile = bh.SelectedLocation;
        }
        #endregion
    }
}
