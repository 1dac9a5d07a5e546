using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;

namespace CEImport.Settings
{
    /// <summary>
    /// An activity of a workflow or of a rules flow: its kind, the settings profile it runs with,
    /// where the flow goes on from it and where the designer draws it.
    /// </summary>
    [Serializable]
    public class ActivityContainerBase : IActivityContainer
    {
        /// <summary>
        /// How much of an activity the workflow diagram shows.
        /// </summary>
        public enum DesignDetails
        {
            Small,
            Medium,
            Detailed
        }

        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public ActivityTypes ActivityType { get; set; }

        public Guid ActivitySettingsId { get; set; }

        /// <summary>
        /// The profile with ActivitySettingsId among the profiles of the activity's kind; null
        /// when there is none.
        /// </summary>
        public SettingsProfile ActivitySettings => ProfilesCollection.GetProfiles(ActivityType)?.FirstOrDefault(p => p.Id.Equals(ActivitySettingsId));

        public string SettingsName => ActivitySettings?.Name;

        public double DesignPositionX { get; set; }

        public double DesignPositionY { get; set; }

        public DesignDetails DesignDetail { get; set; }

        public List<WorkflowEndPoint> EndPoints { get; set; } = new List<WorkflowEndPoint>();

        public WorkflowEndPoint SingleEndPoint => EndPoints.FirstOrDefault();

        /// <summary>
        /// When set, the activity handles only documents of the types AssignedDocumentTypeIds.
        /// </summary>
        public bool IsEnableAssignedDocumentTypes { get; set; }

        public List<Guid> AssignedDocumentTypeIds { get; set; } = new List<Guid>();

        /// <summary>
        /// A further condition (script) the documents must meet to be handled by the activity.
        /// </summary>
        public object ActivityConditionSettings { get; set; }

        /// <summary>
        /// The plug-in an activity of kind Undefined runs.
        /// </summary>
        public IActivityPlugin ActivityPlugin { get; set; }

        /// <summary>
        /// How often the activity's condition names the script, and renaming it there: no condition
        /// type of an activity holds a script yet, so none is counted.
        /// </summary>
        public int HasScriptCnt(string scriptName)
        {
            return 0;
        }

        public void ReplaceScript(string oldName, string newName)
        {
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Activity");
            foreach (var (name, value) in new[] { ("Id", Id.ToString()), ("Name", Name), ("Description", Description), ("ActivityType", ActivityType.ToString()),
                ("ActivitySettingsId", ActivitySettingsId.ToString()), ("DesignPositionX", DesignPositionX.ToString(CultureInfo.InvariantCulture)),
                ("DesignPositionY", DesignPositionY.ToString(CultureInfo.InvariantCulture)), ("DesignDetail", DesignDetail.ToString()),
                ("IsEnableAssignedDocumentTypes", IsEnableAssignedDocumentTypes.ToString()) })
            {
                AddElement(element, name, value);
            }
            XmlElement types = AddElement(element, "AssignedDocumentTypeIds", null);
            AssignedDocumentTypeIds.ForEach(p => AddElement(types, "Id", p.ToString()));
            XmlElement endPoints = AddElement(element, "EndPoints", null);
            foreach (WorkflowEndPoint endPoint in EndPoints)
            {
                XmlElement e = AddElement(endPoints, "EndPoint", null);
                AddElement(e, "Id", endPoint.Id.ToString());
                AddElement(e, "TargetId", endPoint.TargetId.ToString());
                AddElement(e, "Description", endPoint.Description);
            }
            return element;
        }

        public ActivityContainerBase LoadFromXml(XmlNode xnMain, bool optional)
        {
            Id = SettingsLoader.LoadGuid(xnMain, "Id", optional);
            Name = SettingsLoader.LoadString(xnMain, "Name", optional);
            Description = SettingsLoader.LoadString(xnMain, "Description", true);
            ActivityType = Enum.Parse<ActivityTypes>(SettingsLoader.LoadString(xnMain, "ActivityType", optional) ?? "Undefined");
            ActivitySettingsId = SettingsLoader.LoadGuid(xnMain, "ActivitySettingsId", true);
            DesignPositionX = double.Parse(SettingsLoader.LoadString(xnMain, "DesignPositionX", true) ?? "0", CultureInfo.InvariantCulture);
            DesignPositionY = double.Parse(SettingsLoader.LoadString(xnMain, "DesignPositionY", true) ?? "0", CultureInfo.InvariantCulture);
            DesignDetail = Enum.Parse<DesignDetails>(SettingsLoader.LoadString(xnMain, "DesignDetail", true) ?? "Small");
            IsEnableAssignedDocumentTypes = bool.Parse(SettingsLoader.LoadString(xnMain, "IsEnableAssignedDocumentTypes", true) ?? "false");
            AssignedDocumentTypeIds = xnMain.SelectNodes("AssignedDocumentTypeIds/Id").Cast<XmlNode>().Select(p => Guid.Parse(p.InnerText)).ToList();
            EndPoints = xnMain.SelectNodes("EndPoints/EndPoint").Cast<XmlNode>().Select(p => new WorkflowEndPoint
            {
                Id = SettingsLoader.LoadGuid(p, "Id", optional),
                TargetId = SettingsLoader.LoadGuid(p, "TargetId", true),
                Description = SettingsLoader.LoadString(p, "Description", true)
            }).ToList();
            return this;
        }

        private static XmlElement AddElement(XmlElement parent, string name, string value)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            if (value != null)
                e.InnerText = value;
            parent.AppendChild(e);
            return e;
        }
    }
}
