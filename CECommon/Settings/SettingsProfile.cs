using System;
using CECommon.Interfaces;

namespace CECommon.Settings
{
    /// <summary>
    /// A named, stored set of settings of one activity, which other settings refer to by its Id.
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class SettingsProfile : ISettingsObject
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// True for the built-in default profile, which no workflow step has set up.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// True when the profile uses the field formatter; profiles that use formatters override
        /// this and ReplaceFormatterId.
        /// </summary>
        public virtual bool HasFormatterId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceFormatterId(Guid oldId, Guid newId)
        {
        }

        /// <summary>
        /// True when the profile uses the validation rule; profiles that use rules override this
        /// and ReplaceValidationRuleId.
        /// </summary>
        public virtual bool HasValidationRuleId(Guid id)
        {
            return false;
        }

        public virtual void ReplaceValidationRuleId(Guid oldId, Guid newId)
        {
        }
    }
}
