/*
 * Declares a collection of settings profiles keyed by Guid. It loads a profile from a supplied
 * list or from the global store, or loads a copy. It also saves a profile and checks it for
 * changes against a profile list, writes to and reads from XML, and validates profiles. Duplicated
 * profiles are tracked as pairs of Guids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace CECommonUI
{
    public interface IPluginProfilesCollection
    {
        CECommon.Settings.SettingsProfile LoadSettings(Guid id, List<CECommon.Settings.SettingsProfile> settingsProfiles);
        CECommon.Settings.SettingsProfile LoadSettingsGlobal(Guid id);
        CECommon.Settings.SettingsProfile LoadSettingsCopy(Guid id, List<CECommon.Settings.SettingsProfile> settingsProfiles);

        /// <summary>
        /// Returns a Guid, and bSaveAsNewProfile selects whether to save as a new profile.
        /// </summary>
        Guid SaveSettings(CECommon.Interfaces.ISettingsObject settings, bool bSaveAsNewProfile, IList settingsProfilesList);
        bool CheckSettingsChanged(CECommon.Interfaces.ISettingsObject settings, 	IList settingsProfilesList);

        /// <summary>
        /// Takes the document and the node to write profiles under, and returns an XmlDocument.
        /// </summary>
        XmlDocument SaveToXML(XmlDocument xml, XmlNode xnNodeProfiles);
        void LoadFromXml<T>(XmlNode xnMain, bool bNewList, bool optional);

        void InitializeEvents();
        /// <summary>
        /// Takes the parent Guids, whereas ValidateAllProfiles takes no arguments and returns an
        /// IEnumerable.
        /// </summary>
        List<CECommon.Interfaces.ValidateResult> Validate(List<Guid> parentIds);
        List<KeyValuePair<Guid, Guid>> DuplicatedProfiles { get; set; }
        void ResetDuplicatedProfiles();
        void AddProfileGlobal(CECommon.Settings.SettingsProfile settingsProfile, bool duplicateIfExists);

        void ReplaceProfileGlobal(CECommon.Settings.SettingsProfile settingsProfile);

        IEnumerable<CECommon.Interfaces.ValidateResult> ValidateAllProfiles();

    }
}
