using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;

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

        /// <summary>
        /// Walks the flow for the object from the start: a rule condition whose rule is enabled and
        /// matches the object leads on by its "Y" end point, otherwise by "N". The first workflow,
        /// completion or ignore reached becomes the object's MatchedContainer (none when an end
        /// point leads nowhere); RulesString holds the names of the rules that matched.
        /// </summary>
        public void MatchRules(ImportInfo info, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            var matched = new List<string>();
            IActivityContainer activity = Activities.FirstOrDefault(p => p.ActivityType == ActivityTypes.StartWorkflow);
            WorkflowEndPoint endPoint = activity?.SingleEndPoint;
            while ((activity = Activities.FirstOrDefault(p => p.Id == endPoint?.TargetId))?.ActivityType == ActivityTypes.RuleCondition)
            {
                bool match = activity.ActivitySettings is RuleSettings rule && rule.Enabled && rule.Pattern.IsMatch(info, false, progress, ct, Global.LoadedConfigId, null, false);
                if (match)
                    matched.Add(activity.ActivitySettings.Name);
                endPoint = activity.EndPoints.FirstOrDefault(p => p.Description == (match ? "Y" : "N"));
            }
            info.MatchedContainer = activity;
            info.RulesString = string.Join("; ", matched);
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
