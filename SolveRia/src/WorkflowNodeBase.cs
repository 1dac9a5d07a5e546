/*
 * Presents one workflow activity as a Telerik diagram node. It holds the wrapped ActivityContainer
 * and its Workflow. Name, icon, colours and opacity are worked out from the activity each time
 * they are read. The node's Position is read from and written to the activity's
 * DesignPositionX/DesignPositionY, so the activity keeps the layout the diagram shows. RefreshView
 * is what tells the bound view that the activity's name, settings name or default state has
 * changed, since those getters do not raise notifications themselves.
 */
using System;
using System.Runtime.CompilerServices;

using CEImport.Settings;

using CECommon;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Controls.Diagrams.Extensions;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;

namespace SolveRia
{
    /// <summary>
    /// Property getters read Activity without a null check, so a node is only usable while Activity
    /// is non-null.
    /// </summary>
    public class WorkflowNodeBase : NodeViewModelBase
    {
        /// <summary>
        /// Backing store for Position, set once in the constructor. The Position getter overwrites
        /// it from the activity on every read, so between reads it can hold a value the activity no
        /// longer has.
        /// </summary>
        private System.Windows.Point position;

        #region [-  Constructors  -]
        /// <summary>
        /// The activity must be non-null because its design coordinates are read here to seed the
        /// position. The workflow is stored without any check.
        /// </summary>
        public WorkflowNodeBase(ActivityContainer activity, Workflow workflow)
        {
            Activity = activity;
            Workflow = workflow;
            position = new System.Windows.Point(activity.DesignPositionX, activity.DesignPositionY);
        }
        #endregion

        #region [-  Properties  -]
        /// <summary>
        /// Replacing Activity raises no change notification. Bound views only pick up the new
        /// activity's values through RefreshView, a Position set, or the getters being read again.
        /// </summary>
        public ActivityContainer Activity { get; set; }
        public Workflow Workflow { get; set; }
        //
        public System.Guid Id => Activity.Id;
        public string Name => Activity.Name;
        public string SettingsName => Activity.SettingsName;
        /// <summary>
        /// Each kind maps to a pack URI in the SolveRia assembly; a kind with no entry falls back
        /// to the generic settings icon. FileInsertion and FileInsertion2 share one image, as do
        /// Script and ScriptError.
        /// </summary>
        public string Icon => Activity.ActivityType switch
        {
            ActivityTypes.CompletionMailError => "/SolveRia;component/Images/a.completionmailerror.png",
            ActivityTypes.CompletionMail => "/SolveRia;component/Images/a.completionmail.png",
            ActivityTypes.AnnotationBarcode => "/SolveRia;component/Images/a.annotationbarcode.png",
            ActivityTypes.Annotation => "/SolveRia;component/Images/a.annotation.png",
            ActivityTypes.Archive => "/SolveRia;component/Images/a.archive.png",
            ActivityTypes.ArchiveError => "/SolveRia;component/Images/a.archiveerror.png",
            ActivityTypes.BatchMerging => "/SolveRia;component/Images/a.batchmerging.png",
            ActivityTypes.BatchSplitting => "/SolveRia;component/Images/a.batchSplitting.png",
            ActivityTypes.Classification => "/SolveRia;component/Images/a.classification.png",
            ActivityTypes.Convert => "/SolveRia;component/Images/a.convert.png",
            ActivityTypes.DocumentReviewActivity => "/SolveRia;component/Images/a.documentreview.png",
            ActivityTypes.ExportAlfresco => "/SolveRia;component/Images/a.exportalfresco.png",
            ActivityTypes.Export => "/SolveRia;component/Images/a.export.png",
            ActivityTypes.ExportXls => "/SolveRia;component/Images/a.exportxls.png",
            ActivityTypes.ExportKofax => "/SolveRia;component/Images/a.exportkofax.png",
            ActivityTypes.Extraction => "/SolveRia;component/Images/a.extraction.png",
            ActivityTypes.FileInsertion2 => "/SolveRia;component/Images/a.fileinsertion2.png",
            ActivityTypes.StufImport => "/SolveRia;component/Images/a.stufimport.png",
            ActivityTypes.StufExport => "/SolveRia;component/Images/a.stufexport.png",
            ActivityTypes.FileInsertion => "/SolveRia;component/Images/a.fileinsertion2.png",
            ActivityTypes.Merge => "/SolveRia;component/Images/a.merge.png",
            ActivityTypes.DuplicateRemoval => "/SolveRia;component/Images/a.duplicateremoval.png",
            ActivityTypes.NotificationFW => "/SolveRia;component/Images/a.notificationfw.png",
            ActivityTypes.NotificationOther => "/SolveRia;component/Images/a.notificationother.png",
            ActivityTypes.NotificationReply => "/SolveRia;component/Images/a.notificationreply.png",
            ActivityTypes.NotificationFWError => "/SolveRia;component/Images/a.notificationfwerror.png",
            ActivityTypes.NotificationOtherError => "/SolveRia;component/Images/a.notificationothererror.png",
            ActivityTypes.NotificationReplyError => "/SolveRia;component/Images/a.notificationreplyerror.png",
            ActivityTypes.Package => "/SolveRia;component/Images/a.package.png",
            ActivityTypes.Recognition => "/SolveRia;component/Images/a.recognition.png",
            ActivityTypes.Removal => "/SolveRia;component/Images/a.removal.png",
            ActivityTypes.Routing => "/SolveRia;component/Images/a.routing.png",
            ActivityTypes.Script => "/SolveRia;component/Images/a.script.png",
            ActivityTypes.ScriptError => "/SolveRia;component/Images/a.script.png",
            ActivityTypes.Separate => "/SolveRia;component/Images/a.separate.png",
            ActivityTypes.Sort => "/SolveRia;component/Images/a.sort.png",
            ActivityTypes.Validation => "/SolveRia;component/Images/a.validation.png",
            ActivityTypes.ZoneRemoval => "/SolveRia;component/Images/a.zoneremoval.png",
            ActivityTypes.ZoneSelection => "/SolveRia;component/Images/a.zoneselection.png",
            _ => "/SolveRia;component/Images/a.settings.png",
        };
        /// <summary>
        /// Background colour by activity category, as WPF colour strings. For Routing, Script and
        /// SystemDefault, "#4DB3C0CE" is in #AARRGGBB form: it is the export grey B3C0CE with alpha
        /// 0x4D, about 30 percent opacity. Undefined and any kind not listed fall back to the named
        /// colour WhiteSmoke.
        /// </summary>
        public string BackgroundColor
        {
            get
            {
                switch (Activity.ActivityType)
                {
                    // Annotatie, Extractie, Classificatie (herkennings-activiteiten)
                    case ActivityTypes.AnnotationBarcode:
                    case ActivityTypes.Annotation:
                    case ActivityTypes.Extraction:
                    case ActivityTypes.Classification:
                    case ActivityTypes.Recognition:
                    case ActivityTypes.ZoneRemoval:
                    case ActivityTypes.FileInsertion2:
                        return "#FFEED9";

                    // Bestandsbewerking
                    case ActivityTypes.Separate:
                    case ActivityTypes.Merge:
                    case ActivityTypes.Convert:
                    case ActivityTypes.Removal:
                    case ActivityTypes.FileInsertion:
                    case ActivityTypes.Package:
                    case ActivityTypes.Sort:
                    case ActivityTypes.BatchSplitting:
                    case ActivityTypes.BatchMerging:
                    case ActivityTypes.DuplicateRemoval:
                    case ActivityTypes.StufImport:
                        return "#FDAC41";

                    case ActivityTypes.Export:
                    case ActivityTypes.NotificationFW:
                    case ActivityTypes.NotificationOther:
                    case ActivityTypes.NotificationReply:
                    case ActivityTypes.Archive:
                    case ActivityTypes.ExportKofax:
                    case ActivityTypes.ExportAlfresco:
                    case ActivityTypes.ExportXls:
                    case ActivityTypes.StufExport:
                        return "#B3C0CE";

                    // Gebruikersinteractie
                    case ActivityTypes.Validation:
                    case ActivityTypes.ZoneSelection:
                    case ActivityTypes.DocumentReviewActivity:
                        return "#E2ECFF";

                    // System
                    case ActivityTypes.Routing:
                    case ActivityTypes.Script:
                    case ActivityTypes.SystemDefault:
                        // SystemDefault has its own colour group here, but Icon has no entry for
                        // it, so it shows the generic settings icon.
                        return "#4DB3C0CE";

                    // Error
                    case ActivityTypes.NotificationFWError:
                    case ActivityTypes.NotificationOtherError:
                    case ActivityTypes.NotificationReplyError:
                    case ActivityTypes.ArchiveError:
                    case ActivityTypes.CompletionMailError:
                    case ActivityTypes.ScriptError:
                        return "#FFDEDE";

                    // Email
                    case ActivityTypes.CompletionMail:
                        return "#D2FFE8";

                    case ActivityTypes.Undefined:
                    default:
                        return "WhiteSmoke";
                }
            }
        }
        /// <summary>
        /// Every branch returns "#475F7B", so the result is the same whatever the activity type.
        /// The grouping only mirrors BackgroundColor, and a group's colour can be changed on its
        /// own without reordering the cases.
        /// </summary>
        public string ForegroundColor
        {
            get
            {
                switch (Activity.ActivityType)
                {
                    // Annotatie, Extractie, Classificatie (herkennings-activiteiten)
                    case ActivityTypes.AnnotationBarcode:
                    case ActivityTypes.Annotation:
                    case ActivityTypes.Extraction:
                    case ActivityTypes.Classification:
                    case ActivityTypes.Recognition:
                    case ActivityTypes.ZoneRemoval:
                    case ActivityTypes.FileInsertion2:
                        return "#475F7B";

                    // Bestandsbewerking
                    case ActivityTypes.Separate:
                    case ActivityTypes.Merge:
                    case ActivityTypes.Convert:
                    case ActivityTypes.Removal:
                    case ActivityTypes.FileInsertion:
                    case ActivityTypes.Package:
                    case ActivityTypes.Sort:
                    case ActivityTypes.BatchSplitting:
                    case ActivityTypes.BatchMerging:
                    case ActivityTypes.DuplicateRemoval:
                    case ActivityTypes.StufImport:
                        return "#475F7B";

                    case ActivityTypes.Export:
                    case ActivityTypes.NotificationFW:
                    case ActivityTypes.NotificationOther:
                    case ActivityTypes.NotificationReply:
                    case ActivityTypes.Archive:
                    case ActivityTypes.ExportKofax:
                    case ActivityTypes.ExportAlfresco:
                    case ActivityTypes.ExportXls:
                    case ActivityTypes.StufExport:
                        return "#475F7B";

                    // Gebruikersinteractie
                    case ActivityTypes.Validation:
                    case ActivityTypes.ZoneSelection:
                    case ActivityTypes.DocumentReviewActivity:
                        return "#475F7B";

                    // System
                    case ActivityTypes.Routing:
                    case ActivityTypes.Script:
                    case ActivityTypes.SystemDefault:
                        return "#475F7B";

                    // Error
                    case ActivityTypes.NotificationFWError:
                    case ActivityTypes.NotificationOtherError:
                    case ActivityTypes.NotificationReplyError:
                    case ActivityTypes.ArchiveError:
                    case ActivityTypes.CompletionMailError:
                    case ActivityTypes.ScriptError:
                        return "#475F7B";

                    // Email
                    case ActivityTypes.CompletionMail:
                        return "#475F7B";

                    case ActivityTypes.Undefined:
                    default:
                        return "#475F7B";
                }
            }
        }
        /// <summary>
        /// Draws nodes whose settings are flagged as default at a quarter of full opacity.
        /// </summary>
        public double Opacity
        {
            get
            {
                // If ActivitySettings is null, the null-conditional gives null, which is not equal
                // to true. So a missing settings object is drawn fully opaque, the same as
                // IsDefault false.
                if (Activity.ActivitySettings?.IsDefault == true)
                    return 0.25;
                return 1;
            }
        }
        /// <summary>
        /// Position reads from and writes to the activity's design coordinates, so dragging a node
        /// in the diagram changes the stored layout directly.
        /// </summary>
        public System.Windows.Point Position
        {
            get
            {
                // Reloading from the activity on each read means changes made directly to
                // DesignPositionX/Y show up on the next read. They raise no PropertyChanged, so a
                // bound view does not re-read them on its own. The field is a mutable Point, so
                // its X and Y can be set in place.
                position.X = Activity.DesignPositionX;
                position.Y = Activity.DesignPositionY;
                return position;
            }
            set
            {
                // The field and the activity are both updated before the notification. A listener
                // that reads Position back during the event therefore gets the new point. Example:
                // setting (120, 40) stores 120 in DesignPositionX and 40 in DesignPositionY, and
                // the next read returns (120, 40).
                position = value;
                Activity.DesignPositionX = value.X;
                Activity.DesignPositionY = value.Y;
                // The notification is raised even when the new point equals the old one, because
                // there is no equality check.
                OnPropertyChanged(nameof(Position));
            }
        }
        #endregion

        #region [-  Methods  -]
        /// <summary>
        /// Call this after the activity's name, settings name or settings default flag changes, so
        /// the bound node redraws its label and opacity. It does not announce Icon,
        /// BackgroundColor, ForegroundColor or Position. A change of ActivityType therefore does
        /// not reach a bound view through this method, and a derived class would have to override
        /// it to raise those.
        /// </summary>
        internal virtual void RefreshView()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(SettingsName));
            OnPropertyChanged(nameof(Opacity));
        }
        /// <summary>
        /// Returns the name and settings name on two lines, for example "Export" then "Default
        /// export". C# string concatenation treats a null Name or SettingsName as empty, so the
        /// line break is always present.
        /// </summary>
        public override string ToString()
        {
            return Name + Environment.NewLine + SettingsName;
        }
        #endregion
    }
}
