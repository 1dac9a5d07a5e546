/*
 * Common base for OCR engine view models. It holds the engine settings object and exposes the
 * options shared by each engine: the processor limit and the language list. Subclasses supply
 * OcrEngineType and cast Settings to their own settings type. The language checklist is rebuilt
 * from SupportedLanguages on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CECommonUI;
using CECommon;
using System.ComponentModel;
using CEActRecognition.Settings;
using CECommon.Interfaces;
using CECommon.Structures;
using SolveRia.Helper_Classes;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public abstract class OcrEngineBaseViewModel : TreeViewItemViewModel
    {
        #region Properties
        private OcrEngineSettings selectedEngine = null;
        public abstract OcrEngineTypes OcrEngineType { get; }
        /// <summary>
        /// Settings is cast to BaseRecogEngineSettings, and the notification is raised only when
        /// the count actually changes.
        /// </summary>
        public int MaxProcessors { get { return ((BaseRecogEngineSettings)this.Settings).MaxProcessors; } set { if (((BaseRecogEngineSettings)this.Settings).MaxProcessors != value) { ((BaseRecogEngineSettings)this.Settings).MaxProcessors = value; base.OnPropertyChanged("MaxProcessors"); } } }

        public IEnumerable<KeyValuePair<string, string>> SupportedOcrLanguages
        {
            get
            {
                return this.Settings.SupportedLanguages.Select(e => new KeyValuePair<string, string>(e.ToString(), EnumHelper.Description(e)));
            }
        }

        public List<CheckedListItem<OcrLanguages>> OcrSelectedLanguages
        {
            get
            {
                // A new list is built on each read, so bindings receive fresh CheckedListItem
                // objects rather than a cached list.
                return SetSelectedLanguages();
            }
        }

        public OcrEngineSettings Settings
        {
            get { return this.selectedEngine; }
            set { this.selectedEngine = value; base.OnPropertyChanged("Settings"); }
        }
        #endregion

        #region Ctor
        public OcrEngineBaseViewModel(OcrEngineSettings selectedEngine, TreeViewItemViewModel parent) : base(parent, false)
        {
            this.selectedEngine = selectedEngine;
        }
        #endregion

        #region Methods
        private List<CheckedListItem<OcrLanguages>> SetSelectedLanguages()
        {
            List<CheckedListItem<OcrLanguages>> result = new List<CheckedListItem<OcrLanguages>>();
            foreach (KeyValuePair<string, string> kvpLang in this.SupportedOcrLanguages)
            {
                CEActRecognition.Settings.OcrLanguages lang;
                // The key is the text produced by SupportedOcrLanguages; if it does not parse, the
                // return value is ignored and lang is default(OcrLanguages).
                Enum.TryParse<OcrLanguages>(kvpLang.Key, out lang);
                // Each item is given the settings' Languages collection together with the parsed
                // language and its description text.
                var clvi = new CheckedListItem<OcrLanguages>(this.Settings.Languages, lang, kvpLang.Value);
                result.Add(clvi);
            }
            return result;
        }
        #endregion
    }
}
