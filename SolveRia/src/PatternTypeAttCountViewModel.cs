/*
 * Exposes a PatternTypeAttCount's attachment type, count type, compare logic and count for data
 * binding, writing each change straight to the wrapped settings object and raising a change
 * notice. The two list properties supply the choices for attachment type and compare logic.
 */
using CECommon;
using CECommonUI;
using VeltaRio.Settings;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using CECommon.Structures;

namespace SolveRia
{
    public class PatternTypeAttCountViewModel : PatternTypeSimpleViewModel
    {
        public PatternTypeAttCountViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
            : base(parent, patternType)
        {
        }

        /// <summary>
        /// Hides the base property with a cast; it is null when the wrapped object is not a
        /// PatternTypeAttCount, and every property below reads through it.
        /// </summary>
        public PatternTypeAttCount PatternType
        {
            get { return base.PatternType as PatternTypeAttCount; }
        }

        public MailAttachmentTypes AttachmentType
        {
            get { return this.PatternType.AttachmentType; }
            set
            {
                this.PatternType.AttachmentType = value;
                this.OnPropertyChanged("AttachmentType");
            }
        }

        public PatternTypeAttCount.AttCountTypes AttCountType
        {
            get { return this.PatternType.AttCountType; }
            set
            {
                this.PatternType.AttCountType = value;
                this.OnPropertyChanged("AttCountType");
            }
        }

        /// <summary>
        /// CompareLogic and Count also refresh the parent view after their notice, while
        /// AttachmentType and AttCountType only raise their own.
        /// </summary>
        public CompareLogic CompareLogic
        {
            get { return this.PatternType.CompareLogic; }
            set
            {
                this.PatternType.CompareLogic = value;
                this.OnPropertyChanged("CompareLogic");
                this.RefreshParentView();
            }
        }

        public int Count
        {
            get { return this.PatternType.Count; }
            set
            {
                this.PatternType.Count = value;
                this.OnPropertyChanged("Count");
                this.RefreshParentView();
            }
        }

        #region Properties
        /// <summary>
        /// Both lists are built fresh on each read from the enum's values and descriptions.
        /// </summary>
        public IEnumerable<KeyValuePair<String, String>> AttachmentTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<MailAttachmentTypes>(); }
        }

        public IEnumerable<KeyValuePair<String, String>> CompareLogicList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<CompareLogic>(); }
        }
        #endregion
    }
}
