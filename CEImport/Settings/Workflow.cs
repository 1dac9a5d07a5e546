/*
 * A workflow profile: an ordered list of activity containers linked by end points, plus options
 * that are saved to XML and loaded back. LeadsTo, ValidateActivities, SaveActivitiesToXml and
 * LoadActivitiesFromXml are internal static, so Rulesflow runs the same logic on its own activity
 * list. SaveToXml writes the profile header, then every option as a named string, then the
 * activities, then the API import fields. LoadFromXml reads them back by the same names, with
 * missing flags becoming false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// A workflow profile: the activities a document goes through, how they are linked, and the
    /// workflow's options. A new workflow starts with its import activity.
    /// </summary>
    [Serializable]
    public class Workflow : SettingsProfile, IWorkflow, IApiImportFieldsContainer
    {
        /// <summary>
        /// The new Import activity points to the default Import settings id from
        /// ProfilesCollection.
        /// </summary>
        public Workflow()
        {
            Activities = new List<IActivityContainer>
            {
                new ActivityContainer { Name = "Import", ActivityType = ActivityTypes.Import, ActivitySettingsId = ProfilesCollection.GetDefaultSettingsId(ActivityTypes.Import) }
            };
        }

        public List<IActivityContainer> Activities { get; set; }

        /// <summary>
        /// The import fields the workflow's API import takes.
        /// </summary>
        public List<CECommon.Structures.ApiImportField> ApiImportFields { get; set; } = new List<CECommon.Structures.ApiImportField>();

        /// <summary>
        /// The document types the workflow's classification activities assign.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<CECommon.Structures.DocumentType> DocumentTypesInFlow => Activities.Select(p => p.ActivitySettings).OfType<CEActClassification.Settings.ClassificationSettings>().SelectMany(p => p.DocumentTypes).ToList();

        /// <summary>
        /// Activities that keep their place: the import first, the completions last.
        /// </summary>
        public List<ActivityTypes> FixedActivityTypes => new List<ActivityTypes> { ActivityTypes.Import, ActivityTypes.Completed, ActivityTypes.CompletionError };

        /// <summary>
        /// The activities that are not fixed, of which one may be the critical activity.
        /// </summary>
        public List<IActivityContainer> IndependantActivities => Activities.Where(p => !FixedActivityTypes.Contains(p.ActivityType)).ToList();

        public Guid CriticalActivityId { get; set; }

        public bool OptimizeWorkingFolder { get; set; }

        public bool StoreBatchStates { get; set; }

        public bool IgnoreRuleBatchStateOnError { get; set; }

        public bool StoreExtInfo { get; set; }

        public bool IgnoreErrorDocuments { get; set; }

        public string ProcessResultPath { get; set; }

        public string ProcessTag1 { get; set; }

        public string ProcessTag2 { get; set; }

        public string ProcessTag3 { get; set; }

        public string ProcessTag4 { get; set; }

        public string ProcessTag5 { get; set; }

        public string ProcessTagDescription { get; set; }

        public bool IsApiVisible { get; set; }

        public string MailFolderProcessingPath { get; set; }

        /// <summary>
        /// True when the end points lead from activity, in one or more steps, to endPoint.
        /// </summary>
        public bool HasEndPointActivity(IActivityContainer activity, IActivityContainer endPoint)
        {
            // Uses the shared static search over this workflow's own list.
            return LeadsTo(Activities, activity, endPoint);
        }

        /// <summary>
        /// Breadth-first search along end points; targets are compared with endPoint by reference.
        /// For A→B→C and A→C, asking from A to C dequeues A, enqueues B and returns true on
        /// reaching C. End points whose TargetId matches no activity are skipped.
        /// </summary>
        internal static bool LeadsTo(List<IActivityContainer> activities, IActivityContainer activity, IActivityContainer endPoint)
        {
            var visited = new HashSet<Guid>();
            var next = new Queue<IActivityContainer>(new[] { activity });
            while (next.Count > 0)
            {
                // visited.Add inside Where both filters and marks, so each activity is enqueued at
                // most once and a cycle cannot loop forever.
                foreach (var target in next.Dequeue().EndPoints.Select(e => activities.FirstOrDefault(p => p.Id.Equals(e.TargetId))).Where(p => p != null && visited.Add(p.Id)))
                {
                    if (target == endPoint)
                        return true;
                    next.Enqueue(target);
                }
            }
            // The queue ran empty without reaching endPoint.
            return false;
        }

        /// <summary>
        /// An activity whose profile is not among the profiles of its kind is an error; one that
        /// still runs with the default profile, a warning.
        /// </summary>
        public override List<ValidateResult> Validate(CancellationToken? ct)
        {
            // Validates with this workflow's name and type, so each result names its source.
            return ValidateActivities(Activities, Name, GetType());
        }

        internal static List<ValidateResult> ValidateActivities(List<IActivityContainer> activities, string objectName, Type objectType)
        {
            var results = new List<ValidateResult>();
            // Only activities whose type has a profiles collection are checked; the rest are
            // passed over.
            foreach (IActivityContainer activity in activities.Where(p => ProfilesCollection.GetProfiles(p.ActivityType) != null))
            {
                if (activity.ActivitySettings == null)
                    results.Add(new ValidateResult("Activity '" + activity.Name + "' refers to a " + activity.ActivityType + " profile that does not exist", ValidateResult.Weights.Error, objectName, objectType));
                else if (activity.ActivitySettings.IsDefault)
                    results.Add(new ValidateResult("Activity '" + activity.Name + "' runs with the default profile", ValidateResult.Weights.Warning, objectName, objectType));
            }
            return results;
        }

        public override XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = SaveProfileHeader(xml);
            // Bools are written with ToString as "True" or "False", which bool.Parse in LoadBool
            // accepts on load. Null strings go to SaveString as they are.
            foreach (var (name, value) in new[] { ("CriticalActivityId", CriticalActivityId.ToString()), ("OptimizeWorkingFolder", OptimizeWorkingFolder.ToString()),
                ("StoreBatchStates", StoreBatchStates.ToString()), ("IgnoreRuleBatchStateOnError", IgnoreRuleBatchStateOnError.ToString()),
                ("StoreExtInfo", StoreExtInfo.ToString()), ("IgnoreErrorDocuments", IgnoreErrorDocuments.ToString()), ("ProcessResultPath", ProcessResultPath),
                ("ProcessTag1", ProcessTag1), ("ProcessTag2", ProcessTag2), ("ProcessTag3", ProcessTag3), ("ProcessTag4", ProcessTag4), ("ProcessTag5", ProcessTag5),
                ("ProcessTagDescription", ProcessTagDescription), ("IsApiVisible", IsApiVisible.ToString()), ("MailFolderProcessingPath", MailFolderProcessingPath) })
                SettingsLoader.SaveString(element, name, value);
            // The activities follow the option elements and come before ApiImportFields, the same
            // order LoadFromXml reads.
            element.AppendChild(SaveActivitiesToXml(xml, Activities));
            element.AppendChild(SettingsLoader.SaveObject(xml, "ApiImportFields", ApiImportFields));
            return element;
        }

        public override ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            // The header is loaded first, before the options and the activities.
            LoadProfileHeader(xnMain, optional);
            CriticalActivityId = SettingsLoader.LoadGuid(xnMain, "CriticalActivityId", true);
            OptimizeWorkingFolder = LoadBool(xnMain, "OptimizeWorkingFolder");
            StoreBatchStates = LoadBool(xnMain, "StoreBatchStates");
            IgnoreRuleBatchStateOnError = LoadBool(xnMain, "IgnoreRuleBatchStateOnError");
            StoreExtInfo = LoadBool(xnMain, "StoreExtInfo");
            IgnoreErrorDocuments = LoadBool(xnMain, "IgnoreErrorDocuments");
            ProcessResultPath = SettingsLoader.LoadString(xnMain, "ProcessResultPath", true);
            ProcessTag1 = SettingsLoader.LoadString(xnMain, "ProcessTag1", true);
            ProcessTag2 = SettingsLoader.LoadString(xnMain, "ProcessTag2", true);
            ProcessTag3 = SettingsLoader.LoadString(xnMain, "ProcessTag3", true);
            ProcessTag4 = SettingsLoader.LoadString(xnMain, "ProcessTag4", true);
            ProcessTag5 = SettingsLoader.LoadString(xnMain, "ProcessTag5", true);
            ProcessTagDescription = SettingsLoader.LoadString(xnMain, "ProcessTagDescription", true);
            IsApiVisible = LoadBool(xnMain, "IsApiVisible");
            MailFolderProcessingPath = SettingsLoader.LoadString(xnMain, "MailFolderProcessingPath", true);
            // Replaces the list built by the constructor wholesale. A profile with no Activity
            // nodes ends up with an empty list, not the default Import activity.
            Activities = LoadActivitiesFromXml(xnMain, optional);
            // Without an ApiImportFields element, the current list is kept; on a new object this
            // is the empty list set by its initializer.
            if (xnMain.SelectSingleNode("ApiImportFields") != null)
                ApiImportFields = (List<CECommon.Structures.ApiImportField>)SettingsLoader.LoadObject(xnMain.SelectSingleNode("ApiImportFields"), typeof(List<CECommon.Structures.ApiImportField>));
            return this;
        }

        internal static XmlElement SaveActivitiesToXml(XmlDocument xml, List<IActivityContainer> activities)
        {
            XmlElement element = xml.CreateElement("Activities");
            // Each container is cast to ActivityContainerBase to save it, so a container of any
            // other class throws InvalidCastException.
            activities.ForEach(p => element.AppendChild(((ActivityContainerBase)p).SaveToXml(xml)));
            return element;
        }

        internal static List<IActivityContainer> LoadActivitiesFromXml(XmlNode xnMain, bool optional)
        {
            // Each Activity node becomes a new ActivityContainer, in document order, which is the
            // order the list was saved in.
            return xnMain.SelectNodes("Activities/Activity").Cast<XmlNode>().Select(p => (IActivityContainer)new ActivityContainer().LoadFromXml(p, optional)).ToList();
        }

        private static bool LoadBool(XmlNode xnMain, string name)
        {
            // A missing value reads as "false". A value that is not a boolean string makes
            // bool.Parse throw FormatException.
            return bool.Parse(SettingsLoader.LoadString(xnMain, name, true) ?? "false");
        }
    }
}
