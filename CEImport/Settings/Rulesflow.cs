using System;
using System.Collections.Generic;
using System.Xml;
using CECommon;
using CECommon.Interfaces;

namespace CEImport.Settings
{
    /// <summary>
    /// The rules flow of an account: from its start activity through rule conditions to the
    /// workflows, completions and ignores that handle the account's items. A new rules flow holds
    /// only its start.
    /// </summary>
    [Serializable]
    public class Rulesflow : IWorkflow
    {
        public List<IActivityContainer> Activities { get; set; } = new List<IActivityContainer>
        {
            new ActivityContainer { Name = "Start", ActivityType = ActivityTypes.StartWorkflow }
        };

        public bool HasEndPointActivity(IActivityContainer activity, IActivityContainer endPoint)
        {
            return Workflow.LeadsTo(Activities, activity, endPoint);
        }

        public List<ValidateResult> Validate(string accountName)
        {
            return Workflow.ValidateActivities(Activities, accountName, GetType());
        }

        public XmlElement SaveToXml(XmlDocument xml)
        {
            XmlElement element = xml.CreateElement("Rulesflow");
            element.AppendChild(Workflow.SaveActivitiesToXml(xml, Activities));
            return element;
        }

        public Rulesflow LoadFromXml(XmlNode xnMain, bool optional)
        {
            Activities = Workflow.LoadActivitiesFromXml(xnMain, optional);
            return this;
        }
    }
}
