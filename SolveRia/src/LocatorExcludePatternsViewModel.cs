/*
 * Edits a locator's exclude patterns. Locator.ExcludePatterns is mirrored in an observable
 * collection of LocatorPatternViewModel wrappers, and each add or remove is copied back to the
 * model list. Context menu commands arrive as strings in RunContext. They add, copy or remove
 * patterns, or attach a dictionary by id or detach it. SelectedPattern is the target of every
 * command except add.
 */
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio;
using VeltaRio.Settings.ExtractionTypes;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace SolveRia
{
  public class LocatorExcludePatternsViewModel : ObservableObjectWithContext
  {
    #region constructor

    public LocatorExcludePatternsViewModel(BaseLocator locator)
    {
      Locator = locator;
    }
    #endregion

    public BaseLocator Locator { get; set; }


    /// <summary>
    /// Keeps Locator.ExcludePatterns in the order of Patterns, reading only the first changed item.
    /// On Add, the model pattern is removed if present and inserted at the wrapper's index. For
    /// example, appending to three wrappers inserts at 3, which requires both lists to match in
    /// content and order. Reset changes nothing, and Move and Replace throw.
    /// </summary>
    private void Patterns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          var list = Locator.ExcludePatterns;
          int indexOldItem = Patterns.IndexOf((LocatorPatternViewModel)e.NewItems[0]); 
          list.Remove(((LocatorPatternViewModel)e.NewItems[0]).Pattern);
          list.Insert(indexOldItem, ((LocatorPatternViewModel)e.NewItems[0]).Pattern);
          break;
        case NotifyCollectionChangedAction.Remove:
          Locator.ExcludePatterns.Remove(((LocatorPatternViewModel)e.OldItems[0]).Pattern);
          break;
        case NotifyCollectionChangedAction.Reset:
          break;
        default:
          throw new Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
      }
    }

    private Telerik.Windows.Data.RadObservableCollection<LocatorPatternViewModel> patterns;
    public Telerik.Windows.Data.RadObservableCollection<LocatorPatternViewModel> Patterns
    {
      get
      {
        if (patterns is null)
        {
          patterns = new Telerik.Windows.Data.RadObservableCollection<LocatorPatternViewModel>();
            Locator.ExcludePatterns.ForEach(p => patterns.Add(new LocatorPatternViewModel(p)));
          // The handler is attached after the fill so that the initial adds are not synced back
          // into the source list.
          patterns.CollectionChanged += Patterns_CollectionChanged;
        }
        return patterns;
      }
    }

    private LocatorPatternViewModel selectedPattern;
    public LocatorPatternViewModel SelectedPattern
    {
      get => selectedPattern;
      set
      {
        if (selectedPattern != value)
        {
          selectedPattern = value;
          OnPropertyChanged(nameof(SelectedPattern));
        }
      }
    }

    /// <summary>
    /// Returns an empty string without a selection. The setter raises both properties so that views
    /// bound to either one refresh.
    /// </summary>
    public string SelectedItemValue
    {
      get => selectedPattern is null ? "" : selectedPattern.SearchPattern;
      set
      {
        if (selectedPattern is not null && !selectedPattern.SearchPattern.Equals(value))
        {
          selectedPattern.SearchPattern = value;
          OnPropertyChanged(nameof(SelectedItemValue));
          OnPropertyChanged(nameof(SelectedPattern));
        }
      }
    }

    /// <summary>
    /// Stores the dictionary id from the submenu. A pattern without § becomes "§§" when the base
    /// helper AddValueToField("§§") returns null. The menu offers this entry only when a pattern is
    /// selected.
    /// </summary>
    private void AddDictionary(Guid dictId)
    {
      SelectedPattern.Pattern.DictionaryId = dictId;
      if (!SelectedPattern.SearchPattern.Contains("§") && AddValueToField("§§") == null)
      {
        SelectedItemValue = "§§";
      }
      OnPropertyChanged(nameof(SelectedItemValue));
      OnPropertyChanged(nameof(SelectedPattern));
    }

    /// <summary>
    /// The dictionary is cleared first, and then the current value is written back with every §
    /// removed.
    /// </summary>
    private void RemoveDictionaryPattern()
    {
      SelectedPattern.Pattern.Dictionary = null;
      SelectedItemValue = SelectedItemValue.Replace("§", "");
      OnPropertyChanged(nameof(SelectedItemValue));
      OnPropertyChanged(nameof(SelectedPattern));
    }


    /// <summary>
    /// New and copied patterns reach the model list through the handler's Add branch, and removals
    /// go through its Remove branch.
    /// </summary>
    private void AddPattern()
    {
      var roi = new Pattern(true);
      Patterns.Add(new LocatorPatternViewModel(roi));
      MessageHandler.SendMessage("New Pattern added");
    }

    private void CopyPattern()
    {
      if (SelectedPattern is not null)
      {
        var copyPattern = ObjectCopier.Clone(SelectedPattern.Pattern);
        Patterns.Add(new LocatorPatternViewModel(copyPattern));
        MessageHandler.SendMessage("Pattern Copied");
      }
    }

    private void RemovePattern()
    {
      if (SelectedPattern is not null)
      {
        Patterns.Remove(SelectedPattern);
        MessageHandler.SendMessage("Pattern Removed");
      }
    }

    /// <summary>
    /// The menu is rebuilt on each call so that enablement follows the selection. The
    /// add-dictionary entry appears only for a selected pattern without a dictionary and lists each
    /// dictionary with its id as the command. Otherwise the remove-dictionary entry is shown.
    /// </summary>
    public override void ComposeContextMenu()
    {
      ContextMenuItems.Clear();
      ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, imageUrl: "/SolveRia;component/Images/a.plus.png"));
      ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, SelectedPattern is not null,  imageUrl: "/SolveRia;component/Images/a.copy.png"));
      ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedPattern is not null, imageUrl: "/SolveRia;component/Images/a.cancel.png"));
      ContextMenuItems.Add(new ContextMenuItem(true));
      if (SelectedPattern is not null && SelectedPattern.Pattern.Dictionary is null)
      {
        var addDictionaryCm = new ContextMenuItem("ADDDICTIONARY", Properties.Resources.ContextMenu_AddDictionary, RunContextCommand, SelectedPattern is not null && DatabasesCollection.Dictionaries.Count > 0, imageUrl: "/SolveRia;component/Images/a.dictionary.png");
        foreach (var item in DatabasesCollection.Dictionaries)
        {
          addDictionaryCm.SubItems.Add(new ContextMenuItem(item.Id.ToString(), item.Name, RunContextCommand, true));
        }
        ContextMenuItems.Add(addDictionaryCm);
      }
      else
      {
        ContextMenuItems.Add(new ContextMenuItem("REMOVEDICTIONARY", Properties.Resources.ContextMenu_RemoveDictionary, RunContextCommand, SelectedPattern is not null,  imageUrl: "/SolveRia;component/Images/a.dictionary.png"));
      }
    }

    /// <summary>
    /// Commands are matched case-insensitively. Any unmatched string is parsed as a dictionary id,
    /// and new Guid throws FormatException if it is not one.
    /// </summary>
    protected override void RunContext(string param)
    {
        switch (param.ToUpper())
        {
          case "ADD": { AddPattern(); break; }
          case "COPY": { CopyPattern(); break; }
          case "REMOVE": { RemovePattern(); break; }
          case "REMOVEDICTIONARY" : { RemoveDictionaryPattern(); break; }
          default: { AddDictionary(new Guid(param)); break; }
        }
    }

  }
}
