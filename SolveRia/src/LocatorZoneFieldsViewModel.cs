/*
 * Lists a zone locator's text fields for editing and keeps Locator.Fields in step with that list.
 * Items is rebuilt from Locator.Fields on every read, while single adds and removes on it are
 * copied back into Locator.Fields by the change handler. The ADD, COPY and REMOVE context-menu
 * commands go through RunContext to AddItem, CopyItem and RemoveItem; COPY and REMOVE act on
 * SelectedItem.
 */
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommon;
using CECommon.Interfaces;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Windows.Data;

namespace SolveRia;

public class LocatorZoneFieldsViewModel : ObservableObjectWithContext
{
    private RadObservableCollection<LocatorZoneItemViewModel> items;
    private LocatorZoneTextFieldViewModel selectedItem;

    public LocatorZoneFieldsViewModel(ZoneLocator locator)
    {
        Locator = locator;
    }

    public ZoneLocator Locator { get; set; }

    /// <summary>
    /// Mirrors one item per event, taking only the first of NewItems or OldItems, and expects each
    /// item to be a LocatorZoneTextFieldViewModel. Reset is ignored, and any other action such as
    /// Move or Replace throws.
    /// </summary>
    private void Fields_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                Locator.Fields.Add(((LocatorZoneTextFieldViewModel)e.NewItems[0]).Field);
                break;
            case NotifyCollectionChangedAction.Remove:
                Locator.Fields.Remove((e.OldItems[0] as LocatorZoneTextFieldViewModel).Field);
                break;
            case NotifyCollectionChangedAction.Reset:
                break;
            default:
                throw new Exception("Unhandled Zone locator fields observablecollection action: " + e.Action.ToString());
        }
    }

    public RadObservableCollection<LocatorZoneItemViewModel> Items
    {
        get
        {
            if (items == null)
            {
                items = [];
                // The handler is attached once, when the collection is first created.
                items.CollectionChanged += Fields_CollectionChanged;
            }
            // Every read refills the list with the text fields of Locator.Fields, which the template
            // dialog edits directly; that refill arrives as a Reset, which the handler ignores, so
            // Locator.Fields is left as it was. Without a template dialog there is no parent.
            items.SuspendNotifications();
            items.Clear();
            foreach (ZoneLocatorTextField field in Locator.Fields.OfType<ZoneLocatorTextField>())
                items.Add(new LocatorZoneTextFieldViewModel(0, 0, field, Locator.Fields, Locator.TemplateFileName, null));
            items.ResumeNotifications();
            return items;
        }
    }

    public LocatorZoneTextFieldViewModel SelectedItem
    {
        get
        {
            return selectedItem;
        }
        set
        {
            if (selectedItem != value)
            {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }
    }

    protected internal void AddItem()
    {
        ZoneLocatorTextField settings = new();
        // Each Items read inside the loop rebuilds the list, so it sees fields already added to
        // Locator.Fields. With "<New Field 1>" and "<New Field 2>" taken, the loop tries 1, then
        // 2, then 3, and stops at "<New Field 3>".
        int fieldNr = 1;
        settings.Id = Guid.NewGuid();
        settings.Name = "<New Field " + (1).ToString() + ">";
        while (Items.Any(p => p.Name.Equals(settings.Name)))
        {
            settings.Name = "<New Field " + (fieldNr++).ToString() + ">";
        }
        // Adding raises an Add event, so the handler appends the new field to Locator.Fields.
        Items.Add(new LocatorZoneTextFieldViewModel(0, 0, settings, Locator.Fields, Locator.TemplateFileName, null));
    }

    protected internal void CopyItem()
    {
        if (SelectedItem != null)
        {
            // A copy of "Date" becomes "Date - Copy1", or "Date - Copy2" if that is taken; the
            // fresh Id keeps it distinct from the original.
            ZoneLocatorTextField settings = CECommon.ObjectCopier.Clone(SelectedItem.Field);
            int fieldNr = 1;
            string oldName = settings.Name;
            while (Items.Any(p => p.Name.Equals(settings.Name)))
            {
                settings.Name = oldName + " - Copy" + (fieldNr++).ToString();
            }
            settings.Id = Guid.NewGuid();
            Items.Add(new LocatorZoneTextFieldViewModel(0, 0, settings, Locator.Fields, Locator.TemplateFileName, null));
        }
    }

    protected internal void RemoveItem()
    {
        // Logged even when nothing is selected; the name part is then empty.
        MessageHandler.SendMessage("Field removed: " + SelectedItem?.Name);
        if (SelectedItem != null)
        {
            // When the item is found, the Remove event makes the handler drop its field from
            // Locator.Fields; the Items notification then makes bindings read the rebuilt list.
            items.Remove(SelectedItem);
        }
        OnPropertyChanged("Items");
    }

    public override void ComposeContextMenu()
    {
        ContextMenuItems.Clear();

        // Rebuilt on each call; COPY and REMOVE are enabled only while an item is selected.
        ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.ContextMenu_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
        ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, (SelectedItem != null), "/SolveRia;component/Images/a.copy.png"));
        ContextMenuItems.Add(new ContextMenuItem("REMOVE", Properties.Resources.ContextMenu_Remove, RunContextCommand, (SelectedItem != null), "/SolveRia;component/Images/a.cancel.png"));
    }

    protected override void RunContext(string param)
    {
        // Commands are matched in upper case; an unknown command does nothing.
        switch (param.ToUpper())
        {
            default:
                break;
            case "ADD":
                {
                    AddItem();
                    break;
                }
            case "COPY":
                {
                    CopyItem();
                    break;
                }
            case "REMOVE":
                {
                    RemoveItem();
                    break;
                }
        }
    }
}
