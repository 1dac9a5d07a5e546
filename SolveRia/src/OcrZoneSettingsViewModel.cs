/*
 * Presents an OCR zone settings profile for editing: languages, field marking type, character set,
 * pattern and an optional dictionary. Settings reads the base SelectedProfile as OcrZoneSettings,
 * and every property reads and writes that profile directly. Choosing a dictionary switches the
 * view between pattern entry and dictionary options through PatternVisibility and
 * DictionaryVisibility. Both of these depend on whether Settings.Dictionary is null.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using CECommonUI;
using CECommon.Settings;
using CECommon;
using CEActRecognition.Settings;
using CECommon.Structures;
using SolveRia.Helper_Classes;
using CEActRecognition;
using System.Windows.Threading;
using FREngine;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Dictionary = VeltaRio.Settings.ExtractionTypes.Dictionary;

namespace SolveRia
{
    public class OcrZoneSettingsViewModel : RecognitionSettingsViewModel
    {
        #region Properties
        public OcrZoneSettings Settings
        {
            get { return (OcrZoneSettings)this.SelectedProfile; }
            set
            {
                this.SelectedProfile = value;
                base.OnPropertyChanged("Settings");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> SupportedOcrLanguages
        {
            get
            {
                // Each supported language becomes a pair of its ToString text and its description,
                // in the order SupportedLanguages gives them.
                return Settings.SupportedLanguages.Select(e => new KeyValuePair<string, string>(e.ToString(), EnumHelper.Description(e)));
            }
        }

        public List<CheckedListItem<OcrLanguages>> OcrSelectedLanguages
        {
            get
            {
                // Rebuilt on every read, so each binding receives new CheckedListItem objects.
                return SetSelectedLanguages();
            }
        }

        public FieldMarkingTypeEnum FieldMarkingType
        {
            get { return Settings.FieldMarkingType; }
            set
            {
                Settings.FieldMarkingType = value;
                base.OnPropertyChanged("FieldMarkingType");
            }
        }

        public string CharSet
        {
            get { return Settings.CharSet; }
            set
            {
                Settings.CharSet = value;
                base.OnPropertyChanged("CharSet");
            }
        }

        public string Pattern
        {
            get { return Settings.Pattern; }
            set
            {
                Settings.Pattern = value;
                base.OnPropertyChanged("Pattern");
            }
        }

        public bool AllowWordsFromDictionaryOnly
        {
            get { return Settings.AllowWordsFromDictionaryOnly; }
            set
            {
                Settings.AllowWordsFromDictionaryOnly = value;
                base.OnPropertyChanged("AllowWordsFromDictionaryOnly");
            }
        }

        private List<BaseDataset> dictionariesList = null;

        public BaseDataset SelectedDictionary
        {
            get
            {
                if (this.Settings.Dictionary == null)
                {
                    // A null dictionary is shown as the first list entry, which is the "<None>"
                    // placeholder.
                    return this.DictionariesList.First();
                }
                else
                {
                    return this.Settings.Dictionary;
                }
            }
            set
            {
                if (this.Settings.Dictionary != value)
                {
                    // The placeholder is recognized by its name and stored as null; any other item
                    // is stored exactly as given.
                    if (value.Name.Equals("<None>"))
                    {
                        this.Settings.Dictionary = null;
                    }
                    else
                    {
                        this.Settings.Dictionary = value;
                    }
                    base.OnPropertyChanged("SelectedDictionary");
                    // Both visibility properties are derived from Settings.Dictionary, so they are
                    // re-raised together with the selection.
                    base.OnPropertyChanged("PatternVisibility");
                    base.OnPropertyChanged("DictionaryVisibility");
                }
            }
        }
        /// <summary>
        /// Pattern entry is visible only while no dictionary is set; DictionaryVisibility is its
        /// exact opposite.
        /// </summary>
        public Visibility PatternVisibility { get { return this.Settings.Dictionary != null ? Visibility.Collapsed : Visibility.Visible; } }
        public Visibility DictionaryVisibility { get { return this.Settings.Dictionary != null ? Visibility.Visible: Visibility.Collapsed; } }

        public IEnumerable<KeyValuePair<string, string>> FieldMarkingTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<FieldMarkingTypeEnum>();
            }
        }

        public List<BaseDataset> DictionariesList
        {
            get
            {
                if (this.dictionariesList == null)
                {
                    // A snapshot taken on first read and then cached. The placeholder inserted at
                    // index 0 is what SelectedDictionary returns for a null setting.
                    this.dictionariesList = DatabasesCollection.Dictionaries.ToList();
                    this.dictionariesList.Insert(0, new Dictionary() { Name = "<None>" });
                }
                return this.dictionariesList;
            }
        }
        #endregion

        #region ICTOR
        public OcrZoneSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
            : base(selectedProfile, parent)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Zone profiles have no engine-specific sub view model to rebuild, so this override does
        /// nothing.
        /// </summary>
        public override void RefreshEngine() { }
        #endregion

        #region OldSystem

        private List<CheckedListItem<OcrLanguages>> SetSelectedLanguages()
        {
            List<CheckedListItem<OcrLanguages>> result = new List<CheckedListItem<OcrLanguages>>();
            foreach (KeyValuePair<string, string> kvpLang in this.SupportedOcrLanguages)
            {
                CEActRecognition.Settings.OcrLanguages lang;
                // If the key does not parse, the ignored return value leaves lang as
                // default(OcrLanguages).
                Enum.TryParse<OcrLanguages>(kvpLang.Key, out lang);
                var clvi = new CheckedListItem<OcrLanguages>(this.Settings.Languages, lang, kvpLang.Value);
                result.Add(clvi);
            }
            return result;
        }
        #endregion
    }
}
