/*
 * Wraps one ValidationProfileMapping as a tree node so an editor can pair a document type with a
 * validation profile. DocumentType writes straight through to the mapping and notifies only on
 * change. The profile picker lists the non-default document-type validation profiles by name, with
 * a "<None>" placeholder first. Picking that placeholder sets the mapping's profile id to
 * Guid.Empty.
 */
using System;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using System.Linq;
using System.Collections.Generic;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;

namespace SolveRia
{
    public class ValidationProfileMappingViewModel : TreeViewItemViewModel
    {
        public ValidationProfileMappingViewModel(ValidationProfileMapping field, ValidationSettings settings, TreeViewItemViewModel parent)
          : base(parent, false)
        {
            Field = field;
            Settings = settings;
        }

        public ValidationProfileMapping Field
        { get; set; }

        public ValidationSettings Settings
        { get; set; }

        public string DocumentType
        {
            get { return Field.DocumentType; }
            set
            {
                if (Field.DocumentType != value)
                {
                    Field.DocumentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }
        }

        public SettingsProfile SelectedProfile
        {
            get
            {
                return Field.Profile;
            }
            set
            {
                if (Field.Profile != value)
                {
                    // The placeholder is matched by name because ProfilesList makes a new one on
                    // each read. Choosing it stores Guid.Empty; otherwise the chosen profile's Id
                    // is stored, not the profile object.
                    if (value.Name.Equals("<None>"))
                    {
                        Field.ProfileId = Guid.Empty;
                    }
                    else
                    {
                        Field.ProfileId = value.Id;
                        OnPropertyChanged("SelectedProfile");
                    }
                }
            }
        }

        public List<SettingsProfile> ProfilesList
        {
            get
            {
                // Keeps only profiles that are not default and whose ProfileType is DocumentType,
                // sorted by Name.
                var list = CEImport.Settings.ProfilesCollection.ValidationSettingsProfiles
                    .Where(p => p.IsDefault == false && 
                                (p as ValidationSettings).ProfileType == CEActValidation.Settings.ValidationProfileTypes.DocumentType)
                    .OrderBy(p => p.Name)
                    .ToList();

                // The placeholder is a ValidationSettings so it fits the list's SettingsProfile
                // element type.
                list.Insert(0, new ValidationSettings()
                {
                    Name = "<None>"
                });

                return list;
            }
        }
    }
}
