/*
 * View-model for one field of a local database, shown as a tree item. Each property writes
 * straight through to the wrapped ILocalDatabaseField and notifies only when the value changes.
 * Substitutions is shown and edited as text of the form "[key|value] [key|value]". The setter
 * checks the whole text before it clears and rebuilds the field's list, so bad input leaves the
 * list unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CECommon.Interfaces;
using CECommonUI;

namespace SolveRia;

public class LocalDatabaseFieldViewModel : TreeViewItemViewModel
{
    public LocalDatabaseFieldViewModel(ILocalDatabaseField field, TreeViewItemViewModel parent) : base(parent, false)
    {
        this.Field = field;
    }


    public ILocalDatabaseField Field { get; set; }

    public override string Name
    {
        get
        {
            return Field.Name;
        }
    }

    public string IgnoreChars
    {
        get
        {
            return Field.IgnoreChars;
        }
        set
        {
            if (Field.IgnoreChars != value)
            {
                Field.IgnoreChars = value;
                OnPropertyChanged("IgnoreChars");
            }
        }
    }

    public bool IsFuzzySearch
    {
        get
        {
            return Field.IsFuzzySearch;
        }
        set
        {
            if (Field.IsFuzzySearch != value)
            {
                Field.IsFuzzySearch = value;
                OnPropertyChanged("IsFuzzySearch");
            }
        }
    }

    public bool IsIgnoreCase
    {
        get
        {
            return Field.IsIgnoreCase;
        }
        set
        {
            if (Field.IsIgnoreCase != value)
            {
                Field.IsIgnoreCase = value;
                OnPropertyChanged("IsIgnoreCase");
            }
        }
    }

    public bool IsIgnoreSpaces
    {
        get
        {
            return Field.IsIgnoreSpaces;
        }
        set
        {
            if (Field.IsIgnoreSpaces != value)
            {
                Field.IsIgnoreSpaces = value;
                OnPropertyChanged("IsIgnoreSpaces");
            }
        }
    }

    public string Substitutions
    {
        get
        {
            // Builds the editable text, for example pairs (a,b) and (c,d) give "[a|b] [c|d]"; an
            // empty list gives "".
            return string.Join(" ", this.Field.Substitutions.Select(p => $"[{p.Key}|{p.Value}]"));
        }
        set
        {
            int bracketsCount = value.Count(f => f == '[');
            // Each match runs from a "[" to the next "]" with no "[" between them.
            MatchCollection matches = Regex.Matches(value, @"\[[^\[]*\]");
            // Accepted only when there are as many "|" and as many matches as "[". For "[a|b]
            // [c|d]" all three counts are 2; an unclosed "[" or a missing "|" gives a mismatch,
            // and the stored list is kept. Every match must hold a "|".
            if (matches.Cast<Match>().Any(m => !m.Value.Contains("|")) || (value.Count(f => f == '|') != bracketsCount || matches.Count != bracketsCount))
            {
                // Shows an error popup and returns without touching the stored list.
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_InvalidSubstitution_Title,Properties.Resources.Message_Error_InvalidSubstitution);
                return;
            }
            // Existing pairs are dropped, so the text fully replaces the list rather than adding
            // to it.
            this.Field.Substitutions.Clear(); 
            foreach (var m in matches)
            {
                // The key is the text between "[" and "|", and the replacement is the text between
                // "|" and "]". For example, "[ae|æ]" gives key "ae" and replacement "æ". Either
                // part may be empty, as in "[x|]".
                var key = ((Match)m).Value.Replace("[", "").Split('|')[0];
                var replacement = ((Match)m).Value.Replace("]", "").Split('|')[1];
                this.Field.Substitutions.Add(new KeyValuePair<string, string>(key, replacement)); 
            }
            OnPropertyChanged("Substitutions");
        }
    }

}
