/*
 * Edits a locator's anchor list. LocatorAnchorsViewModel mirrors Locator.Anchors in an observable
 * collection of LocatorAnchorViewModel wrappers and copies each add or remove back to the model
 * list. LocatorAnchorViewModel exposes one anchor's fields for binding. Context menu commands come
 * back as strings through RunContext and add, copy or remove anchors, or attach or detach a
 * dictionary. A stored pattern marks a dictionary with the placeholder "§§", which the wrapper
 * shows as §Name§ and collapses again on input, revalidating after each change.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using SolveRia.Helper_Classes;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Data;

namespace SolveRia
{
  public class LocatorAnchorsViewModel : ObservableObjectWithContext
  {
    #region constructor

    public LocatorAnchorsViewModel(BaseLocator locator)
    {
      Locator = locator;
    }
    #endregion

    public BaseLocator Locator { get; set; }


    /// <summary>
    /// Keeps Locator.Anchors in the same order as Anchors, reading only the first changed item. On
    /// Add, the model anchor is removed if present and inserted at the wrapper's index. For
    /// example, appending a fourth wrapper finds index 3 and inserts the anchor at 3. This needs
    /// both lists to hold the same items in the same order, or Insert can go out of range. Reset
    /// leaves the model untouched, and Move and Replace throw.
    /// </summary>
    private void Anchors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          var list = Locator.Anchors;
          int indexOldItem = Anchors.IndexOf((LocatorAnchorViewModel)e.NewItems[0]); 
          list.Remove(((LocatorAnchorViewModel)e.NewItems[0]).Anchor);
          list.Insert(indexOldItem, ((LocatorAnchorViewModel)e.NewItems[0]).Anchor);
          break;
        case NotifyCollectionChangedAction.Remove:
          Locator.Anchors.Remove(((LocatorAnchorViewModel)e.OldItems[0]).Anchor);
          break;
        case NotifyCollectionChangedAction.Reset:
          break;
        default:
          throw new Exception("Unhandled accounts observablecollection action: " + e.Action.ToString());
      }
    }

    private RadObservableCollection<LocatorAnchorViewModel> anchors;
    public RadObservableCollection<LocatorAnchorViewModel> Anchors
    {
      get
      {
        if (anchors is null)
        {
          anchors = new RadObservableCollection<LocatorAnchorViewModel>();
          Locator.Anchors.ForEach(p => anchors.Add(new LocatorAnchorViewModel(p)));
          // The handler is attached after the fill so that the initial adds are not synced back
          // into the list they were read from.
          anchors.CollectionChanged += Anchors_CollectionChanged;
        }
        return anchors;
      }
    }

    private LocatorAnchorViewModel selectedAnchor;
    public LocatorAnchorViewModel SelectedAnchor
    {
      get => selectedAnchor;
      set
      {
        if (selectedAnchor != value)
        {
          selectedAnchor = value;
          OnPropertyChanged(nameof(SelectedAnchor));
        }
      }
    }

    public string SelectedItemValue
    {
      // Returns the display form, with the dictionary name in place of §§, or an empty string when
      // nothing is selected.
      get => selectedAnchor is null ? "" : selectedAnchor.SearchPattern;
      set
      {
        // The comparison is against the display form, and the wrapper collapses §Name§ back to §§
        // when it stores the value.
        if (selectedAnchor is not null && !selectedAnchor.SearchPattern.Equals(value))
        {
          selectedAnchor.SearchPattern = value;
          OnPropertyChanged(nameof(SelectedItemValue));
          OnPropertyChanged(nameof(SelectedAnchor));
        }
      }
    }

    public string AnchorIgnoreChars
    {
      get => Locator.AnchorIgnoreChars;
      set
      {
        if (string.IsNullOrEmpty(Locator.AnchorIgnoreChars) || !Locator.AnchorIgnoreChars.Equals(value))
        {
          Locator.AnchorIgnoreChars = value;
          OnPropertyChanged(nameof(AnchorIgnoreChars));
        }
      }

    }

    /// <summary>
    /// Receives a dictionary id from the context submenu and stores it on the selected anchor. If
    /// the pattern has no § and the base helper AddValueToField("§§") returns null, the whole
    /// pattern becomes "§§". The menu offers this entry only when an anchor is selected.
    /// </summary>
    private void AddDictionary(Guid dictId)
    {
      SelectedAnchor.Anchor.DictionaryId = dictId;
      if (!SelectedAnchor.SearchPattern.Contains("§") && AddValueToField("§§") == null)
      {
        SelectedItemValue = "§§";
      }
      OnPropertyChanged(nameof(SelectedItemValue));
      OnPropertyChanged(nameof(SelectedAnchor));
    }

    /// <summary>
    /// The dictionary is cleared before SelectedItemValue is read, so the getter returns the stored
    /// form rather than §Name§. For example, stored "a§§b" becomes "ab". ValidatePattern then
    /// recomputes ErrDescription even when the setter skipped because the pattern held no §.
    /// </summary>
    private void RemoveDictionaryAnchor()
    {
      SelectedAnchor.Anchor.Dictionary = null;
      SelectedItemValue = SelectedItemValue.Replace("§", "");
      SelectedAnchor.ValidatePattern();
      OnPropertyChanged(nameof(SelectedItemValue));
      OnPropertyChanged(nameof(SelectedAnchor));
    }


    /// <summary>
    /// New, copied and removed anchors reach Locator.Anchors through the Add and Remove branches of
    /// the collection handler.
    /// </summary>
    private void AddAnchor()
    {
      var roi = new LocatorAnchor();
      Anchors.Add(new LocatorAnchorViewModel(roi));
      MessageHandler.SendMessage("New anchor added");
    }

    private void CopyAnchor()
    {
      if (SelectedAnchor is not null)
      {
        var copyAnchor = ObjectCopier.Clone(SelectedAnchor.Anchor);
        Anchors.Add(new LocatorAnchorViewModel(copyAnchor));
        MessageHandler.SendMessage("Anchor Copied");
      }
    }

    private void RemoveAnchor()
    {
      if (SelectedAnchor is not null)
      {
        Anchors.Remove(SelectedAnchor);
        MessageHandler.SendMessage("Anchor Removed");
      }
    }

    /// <summary>
    /// The menu is rebuilt on each call so that enablement follows the current selection. The
    /// add-dictionary entry appears only for a selected anchor without a dictionary. It has one
    /// sub-item per dictionary, whose command string is that dictionary's id. In every other case,
    /// including no selection, the remove-dictionary entry is shown.
    /// </summary>
    public override void ComposeContextMenu()
    {
      ContextMenuItems.Clear();
      ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, imageUrl: "/SolveRia;component/Images/a.plus.png"));
      ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, SelectedAnchor is not null,  imageUrl: "/SolveRia;component/Images/a.copy.png"));
      ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, SelectedAnchor is not null, imageUrl: "/SolveRia;component/Images/a.cancel.png"));
      ContextMenuItems.Add(new ContextMenuItem(true));
      if (SelectedAnchor is not null && SelectedAnchor.Anchor.Dictionary is null)
      {
        var addDictionaryCm = new ContextMenuItem("ADDDICTIONARY", Properties.Resources.ContextMenu_AddDictionary, RunContextCommand, SelectedAnchor is not null && DatabasesCollection.Dictionaries.Count > 0, imageUrl: "/SolveRia;component/Images/a.dictionary.png");
        foreach (var item in DatabasesCollection.Dictionaries)
        {
          addDictionaryCm.SubItems.Add(new ContextMenuItem(item.Id.ToString(), item.Name, RunContextCommand, true));
        }
        ContextMenuItems.Add(addDictionaryCm);
      }
      else
      {
        ContextMenuItems.Add(new ContextMenuItem("REMOVEDICTIONARY", Properties.Resources.ContextMenu_RemoveDictionary, RunContextCommand, SelectedAnchor is not null, imageUrl: "/SolveRia;component/Images/a.dictionary.png"));
      }
    }

    /// <summary>
    /// Commands are matched case-insensitively. Any other string is treated as a dictionary id and
    /// parsed with new Guid, which throws FormatException for text that is not a GUID.
    /// </summary>
    protected override void RunContext(string param)
    {
        switch (param.ToUpper())
        {
          case "ADD": { AddAnchor(); break; }
          case "COPY": { CopyAnchor(); break; }
          case "REMOVE": { RemoveAnchor(); break; }
          case "REMOVEDICTIONARY" : { RemoveDictionaryAnchor(); break; }
          default: { AddDictionary(new Guid(param)); break; }
        }
    }

  }

  /// <summary>
  /// The constructor validates the pattern so that an error shows as soon as the row exists. Each
  /// setter writes straight into the wrapped anchor.
  /// </summary>
  public class LocatorAnchorViewModel : Telerik.Windows.Controls.ViewModelBase
  {
    #region constructor

    public LocatorAnchorViewModel(LocatorAnchor anchor)
    {
      Anchor = anchor;
      ValidatePattern();
    }
    #endregion

    public LocatorAnchor Anchor { get; set; }

    public bool Enabled
    {
      get { return Anchor.Enabled; }
      set { Anchor.Enabled = value; OnPropertyChanged(nameof(Enabled)); }
    }

    /// <summary>
    /// With a dictionary named "Cities", stored "Inv §§" reads as "Inv §Cities§". If the pattern
    /// holds §§ but there is no dictionary, reading sets ErrDescription as a side effect and
    /// returns the stored text.
    /// </summary>
    public string SearchPattern
    {
      get
      {
        if (Anchor.SearchPattern.Contains("§§"))
        {
          if (Anchor.Dictionary is not null)
          {
            return Anchor.SearchPattern.Replace("§§", $"§{Anchor.Dictionary.Name}§");
          }
          else
          {
            ErrDescription = "Dictionary does not exist";
            return Anchor.SearchPattern;
          }

        }
        return Anchor.SearchPattern;
      }
      set
      {
        // The comparison is against the stored form, so writing back displayed §Name§ text counts
        // as a change. The regex turns each § span holding at least one non-§ character into §§,
        // so "a§Cities§b" becomes "a§§b". When no § is left, the dictionary link is dropped.
        if (Anchor.SearchPattern is null || !Anchor.SearchPattern.Equals(value))
        {
          Anchor.SearchPattern = Regex.Replace(value, @"§[^§]+§", "§§");
          if (!Anchor.SearchPattern.Any(p => p == '§'))
          {
            Anchor.Dictionary = null;
          }
          OnPropertyChanged(nameof(SearchPattern));
          ValidatePattern();
        }
      }
    }

    private string errDescription;
    public string ErrDescription
    {
      get => errDescription;
      set
      {
        // Null or empty values are stored unchanged. Otherwise every occurrence of the "Invalid
        // pattern: " prefix is removed.
        if (string.IsNullOrEmpty(value))
        {
          errDescription = value;
        }
        else
        {
          errDescription = value.Replace("Invalid pattern: ", "");
        }
        OnPropertyChanged(nameof(ErrDescription));
      }
    }

    public int Weight
    {
      get => Anchor.Weight;
      set
      {
        if (Anchor.Weight != value)
        {
          Anchor.Weight = value;
          OnPropertyChanged(nameof(Weight));
        }
      }

    }

    public int AnchorDistanceX
    {
      get => (int)Anchor.AnchorDistanceX;
      set
      {
        if (Anchor.AnchorDistanceX != value)
        {
          Anchor.AnchorDistanceX = value;
          OnPropertyChanged(nameof(AnchorDistanceX));
        }
      }

    }

    public int AnchorDistanceY
    {
      get => (int)Anchor.AnchorDistanceY;
      set
      {
        if (Anchor.AnchorDistanceY != value)
        {
          Anchor.AnchorDistanceY = value;
          OnPropertyChanged(nameof(AnchorDistanceY));
        }
      }

    }

    private System.Collections.ObjectModel.ObservableCollection<MultiSelectComboboxItem> anchorPositionsList;
    public System.Collections.ObjectModel.ObservableCollection<MultiSelectComboboxItem> AnchorPositionsList
    {
      get
      {
        // The list is built once, with one item per AnchorPositions value. An item is pre-selected
        // when the anchor already holds a value whose name equals its key. Handlers are attached
        // after all items exist.
        if (anchorPositionsList is null)
        {
          anchorPositionsList = new System.Collections.ObjectModel.ObservableCollection<MultiSelectComboboxItem>();
          foreach (var item in EnumHelper.GetAllValuesAndDescriptions<AnchorPositions>())
          {
            anchorPositionsList.Add(new MultiSelectComboboxItem(item.Key, Anchor.AnchorPositions.Any(p => p.ToString().Equals(item.Key))));
          }
          foreach (var item in anchorPositionsList)
          {
            item.PropertyChanged += OnItemPropertyChanged;
          }
        }
        return anchorPositionsList;
      }
    }

    /// <summary>
    /// The selected position names are joined with ", ", giving an empty string when none are
    /// selected.
    /// </summary>
    public string SelectedItemsText
    {
      get { return string.Join(", ", Anchor.AnchorPositions); }
    }

    /// <summary>
    /// Rebuilds AnchorPositions in list order from every selected item. Each item's Text must parse
    /// as an AnchorPositions name, or Enum.Parse throws.
    /// </summary>
    public void UpdateSelectedText()
    {
      Anchor.AnchorPositions.Clear();
      foreach (var item in AnchorPositionsList)
      {
        if (item.IsSelected)
          Anchor.AnchorPositions.Add((AnchorPositions)Enum.Parse(typeof(AnchorPositions), item.Text));
      }
      OnPropertyChanged(nameof(SelectedItemsText));
    }

    /// <summary>
    /// Any property change on any item triggers a full rebuild, not only a change to IsSelected.
    /// </summary>
    private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
      UpdateSelectedText();
    }

    #region validate

    /// <summary>
    /// Only the first error from Validate is shown, and an empty result clears ErrDescription to
    /// null.
    /// </summary>
    internal protected void ValidatePattern()
    {
      var res = Anchor.Validate(null);
      if (res.Count > 0)
      {
        ErrDescription = res[0].ErrString;
        return;
      }
      ErrDescription = null;

    }
    #endregion
  }
}
