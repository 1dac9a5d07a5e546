/*
 * Wraps each ActivityContainer of a Rulesflow as a diagram node view model. RuleNodeBase keeps the
 * activity and its flow, and reads the id, name and settings name straight from the activity. It
 * stores the node's position in the activity's design coordinates, so moving a node on the diagram
 * writes back to the activity. The subclasses add nothing but a distinct type, which lets the
 * graph source pick a node class by activity type. After changing an activity, callers use
 * RefreshView so bound views reread the values that are read through.
 */
using CECommon.Structures;
using CEImport.Settings;
using System;
using System.Windows;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;

namespace SolveRia
{
    public class RuleCompletionNode : RuleNodeBase
    {
        public RuleCompletionNode(ActivityContainer activity, Rulesflow workflow) : base(activity, workflow)
        {
        }
    }

    public class RuleConditionNode : RuleNodeBase
    {
        public RuleConditionNode(ActivityContainer activity, Rulesflow flow) : base(activity, flow)
        {
        }
    }

    public class RuleIgnoreNode : RuleNodeBase
    {
        public RuleIgnoreNode(ActivityContainer activity, Rulesflow workflow) : base(activity, workflow)
        {
        }
    }


    public class RuleNodeBase : NodeViewModelBase
    {
        private Point position;

        public RuleNodeBase(ActivityContainer activity, Rulesflow flow)
        {
            Activity = activity;
            Flow = flow;
            // Seeds the local point from the activity, although the Position getter copies the
            // activity's coordinates again on every read.
            position = new Point(activity.DesignPositionX, activity.DesignPositionY);
        }

        public ActivityContainer Activity { get; set; }
        public Rulesflow Flow { get; set; }
        public Guid Id
        {
            get
            {
                return Activity.Id;
            }
        }

        public Point Position
        {
            get
            {
                // Rereads the activity on each get, so coordinates changed directly on the
                // activity show up on the next read, though no change notice is raised for them
                // here.
                this.position.X = Activity.DesignPositionX;
                this.position.Y = Activity.DesignPositionY;
                return this.position;
            }
            set
            {
                // Keeps the local copy and the activity in step before notifying, so the next get
                // returns the same point.
                this.position = value;
                Activity.DesignPositionX = value.X;
                Activity.DesignPositionY = value.Y;
                OnPropertyChanged(nameof(Position));
            }
        }

        public string Name
        {
            get
            {
                return Activity.Name;
            }
        }
        public string SettingsName
        {
            get
            {
                return Activity.SettingsName;
            }
        }

        public double Opacity
        {
            get
            {
                // Gives 0.25 when the settings are marked default or are RuleSettings with Enabled
                // false, and 1 otherwise, including when ActivitySettings is null.
                if ((Activity.ActivitySettings?.IsDefault ?? false) || Activity.ActivitySettings is RuleSettings ruleSettings && !ruleSettings.Enabled)
                {
                    return 0.25;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Name, SettingsName and Opacity only read through to the activity and raise nothing
        /// themselves, so this raises their notices; Position is not included.
        /// </summary>
        internal void RefreshView()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(SettingsName));
            OnPropertyChanged(nameof(Opacity));
        }


        public override string ToString()
        {
            // Gives the name and the settings name on two lines.
            return Name + Environment.NewLine + SettingsName;
        }
    }

    public class RuleProcessNode : RuleNodeBase
    {
        public RuleProcessNode(ActivityContainer activity, Rulesflow workflow) : base(activity, workflow)
        {
        }
    }
}
