/*
 * Settings view-model for a dictionary dataset. It casts the base Database to Dictionary and
 * exposes its fuzzy-search, replace-values and type settings for binding; each setter writes only
 * on change and then notifies. DictionaryTypesList supplies the value–description pairs for
 * choosing a type. Browse lets the user pick a text file, which becomes the connection string.
 */
using System.Collections.Generic;
using CECommon;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings.ExtractionTypes;
using CEActRouting.Settings;
using Dictionary = CECommon.Structures.Dictionary;

namespace SolveRia;

public class DictionaryViewModel : BaseDatasetViewModel
{
    public DictionaryViewModel(BaseDataset database, bool loadNoConnect)
        : base(database)
    {
    }

    public Dictionary Dictionary
    {
        get
        {
            // Returns null when the dataset is not a Dictionary.
            return Database as Dictionary;
        }
    }

    public bool IsFuzzySearch
    {
        get
        {
            return Dictionary.IsFuzzySearch;
        }
        set
        {
            if (Dictionary.IsFuzzySearch != value)
            {
                Dictionary.IsFuzzySearch = value;
                OnPropertyChanged("IsFuzzySearch");
            }
        }
    }

    public bool IsReplaceValues
    {
        get
        {
            return Dictionary.IsReplaceValues;
        }
        set
        {
            if (Dictionary.IsReplaceValues != value)
            {
                Dictionary.IsReplaceValues = value;
                OnPropertyChanged("IsReplaceValues");
            }
        }
    }

    public Dictionary.DictionaryTypes DictionaryType
    {
        get
        {
            return Dictionary.DictionaryType;
        }
        set
        {
            if (Dictionary.DictionaryType != value)
            {
                Dictionary.DictionaryType = value;
                OnPropertyChanged("DictionaryType");
            }
        }
    }

    public IEnumerable<KeyValuePair<string, string>> DictionaryTypesList
    {
        get
        {
            // Pairs from EnumHelper for every DictionaryTypes value, as key–description strings.
            return EnumHelper.GetAllValuesAndDescriptions<Dictionary.DictionaryTypes>();
        }
    }

    protected override void Browse()
    {
        BrowseHandler handler = new BrowseHandler();
        handler.DefaultExtension = ".*";
        handler.DefaultFilter = "Text Files (.txt)|*.txt";
        // Resolves a relative stored path against the loaded configuration. The dialog starts in
        // that file's folder only when the folder exists; otherwise it keeps its default start
        // location.
        var path = ProjectsCollection.ParseRelativePath(this.ConnectionString, Global.LoadedConfigId);
        if (!string.IsNullOrWhiteSpace(path) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
        {
            handler.InitialDirectory = System.IO.Path.GetDirectoryName(path);
        }
        if (handler.OpenFileDialog())
        {
            // Only a confirmed selection replaces the connection string; cancelling leaves it
            // unchanged.
            ConnectionString = handler.SelectedLocation;
        }
    }
}
