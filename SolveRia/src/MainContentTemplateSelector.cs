/*
 * Chooses the content-area DataTemplate for the selected view model by testing its runtime type
 * against a fixed list of view model types. Each template is a property filled in by whoever
 * creates the selector; SelectTemplate returns the property paired with the first type the item is
 * an instance of. Items matching no listed type fall back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using VeltaRio.Settings;

namespace SolveRia
{
    public class MainContentTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returned for any BaseApplicationViewModel or BaseConfigurationViewModel respectively;
        /// these are the first two checks, so they win over any later type an item also matches.
        /// </summary>
        public DataTemplate ApplicationTemplate { get; set; }
        public DataTemplate ConfigurationTemplate { get; set; }

        public DataTemplate ServiceTemplate { get; set; }

        /// <summary>
        /// Returned for LicenseViewModel; ServiceTemplate goes to ServiceViewModel, which is tested
        /// after ValidationViewModel.
        /// </summary>
        public DataTemplate LicenseTemplate { get; set; }

        /// <summary>
        /// Used for ScriptingViewModel; ScriptActivityViewModel gets ScriptTemplate instead.
        /// </summary>
        public DataTemplate ScriptingTemplate { get; set; }

        public DataTemplate ProfilesTemplate { get; set; }

        /// <summary>
        /// Used for ValidationViewModel, not for ValidationSettingsViewModel, which has
        /// ValidationSettingsTemplate.
        /// </summary>
        public DataTemplate ValidateTemplate { get; set; }
        
        public DataTemplate LoggingTemplate { get; set; }

        public DataTemplate TriggerFileTextTemplate { get; set; }

        public DataTemplate TriggerFileXmlTemplate { get; set; }

		/// <summary>
		/// Returned for AccountPropertiesViewModel, tested right after LoggingViewModel.
		/// </summary>
		public DataTemplate AccountPropertiesTemplate { get; set; }

        /// <summary>
        /// Returned for WorkflowsViewModel; the singular WorkflowViewModel has its own
        /// WorkflowTemplate.
        /// </summary>
        public DataTemplate WorkflowsTemplate { get; set; }

        /// <summary>
        /// Returned for any BaseProfileSelectViewModel, checked after the workflow list and before
        /// the rules flow view models.
        /// </summary>
        public DataTemplate ProfileSelectTemplate { get; set; }

        public DataTemplate RulesflowTemplate { get; set; }

        public DataTemplate WorkflowTemplate { get; set; }

        public DataTemplate RuleSettingsTemplate { get; set; }

        /// <summary>
        /// Returned for any BaseAccountsViewModel; this is the last check, so an item that matches
        /// an earlier type never gets it.
        /// </summary>
        public DataTemplate AccountsTemplate { get; set; }

        /// <summary>
        /// Settings templates for the settings view models of the same names, tested in the order
        /// listed here up to DocReviewSettingsTemplate.
        /// </summary>
        public DataTemplate ConvertSettingsTemplate { get; set; }

        public DataTemplate ExtractionSettingsTemplate { get; set; }

        public DataTemplate ValidationSettingsTemplate { get; set; }

        public DataTemplate ZoneSelectionSettingsTemplate { get; set; }

        public DataTemplate DocReviewSettingsTemplate { get; set; }

        /// <summary>
        /// Activity templates, each returned for the view model of the matching name; the checks
        /// follow this order except that ScriptTemplate's ScriptActivityViewModel is tested after
        /// RoutingViewModel.
        /// </summary>
        public DataTemplate FileInsertionTemplate { get; set; }

        public DataTemplate StufImportTemplate { get; set; }

        public DataTemplate StufExportTemplate { get; set; }

        public DataTemplate MipTemplate { get; set; }

        public DataTemplate SeparationTemplate { get; set; }

        public DataTemplate MergeTemplate { get; set; }

        public DataTemplate DupRemovalTemplate { get; set; }

        public DataTemplate PackageTemplate { get; set; }

        public DataTemplate SortTemplate { get; set; }

        public DataTemplate ScriptTemplate { get; set; }

        public DataTemplate RemovalTemplate { get; set; }

        public DataTemplate ZoneRemovalTemplate { get; set; }

        public DataTemplate RecognitionTemplate { get; set; }

        public DataTemplate RoutingTemplate { get; set; }

        public DataTemplate ClassificationTemplate { get; set; }

        public DataTemplate EmailNotificationTemplate { get; set; }

        public DataTemplate ArchivingTemplate { get; set; }

        public DataTemplate ExtInfoExportTemplate { get; set; }

        /// <summary>
        /// BarcodeAnnotationViewModel and TextAnnotationViewModel are tested after
        /// GeneralSettingsViewModel and KcSettingsViewModel.
        /// </summary>
        public DataTemplate BarcodeAnnotationTemplate { get; set; }

        public DataTemplate TextAnnotationTemplate { get; set; }

		/// <summary>
		/// Returned for any BaseImportSettingsViewModel, the second-to-last check.
		/// </summary>
		public DataTemplate ContentSettingsTemplate { get; set; }

		public DataTemplate GeneralSettingsTemplate { get; set; }

		public DataTemplate AlfrescoSettingsTemplate { get; set; }

		public DataTemplate KcSettingsTemplate { get; set; }

		/// <summary>
		/// A null item fails every is test and reaches the base call.
		/// </summary>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Checks run top to bottom and stop at the first hit, so when a view model derives
            // from a type listed here, moving a check changes which template it gets.
            if (item is BaseApplicationViewModel)
                return this.ApplicationTemplate;
            else if (item is BaseConfigurationViewModel)
                return this.ConfigurationTemplate;
            else if (item is LicenseViewModel)
                return this.LicenseTemplate;
            else if (item is ScriptingViewModel)
                return this.ScriptingTemplate;
            else if (item is ValidationViewModel)
                return this.ValidateTemplate;
            else if (item is ServiceViewModel)
                return this.ServiceTemplate;
            else if (item is LoggingViewModel)
                return this.LoggingTemplate;
            else if (item is AccountPropertiesViewModel)
                return this.AccountPropertiesTemplate;
            else if (item is WorkflowsViewModel)
                return this.WorkflowsTemplate;
            else if (item is BaseProfileSelectViewModel)
                return this.ProfileSelectTemplate;
            else if (item is RulesflowViewModel)
                return this.RulesflowTemplate;
            else if (item is RuleSettingsViewModel)
                return this.RuleSettingsTemplate;
            else if (item is WorkflowViewModel)
                return this.WorkflowTemplate;
            else if (item is ConvertSettingsViewModel)
                return this.ConvertSettingsTemplate;
            else if (item is ExtractionSettingsViewModel)
                return this.ExtractionSettingsTemplate;
            else if (item is ValidationSettingsViewModel)
                return this.ValidationSettingsTemplate;
            else if (item is ZoneSelectionSettingsViewModel)
                return this.ZoneSelectionSettingsTemplate;
            else if (item is DocReviewSettingsViewModel)
				return this.DocReviewSettingsTemplate;
			else if (item is FileInsertionViewModel)
                return this.FileInsertionTemplate;
            else if (item is StufImportViewModel)
                return this.StufImportTemplate;
            else if (item is StufExportViewModel)
                return this.StufExportTemplate;
            else if (item is MipViewModel)
                return this.MipTemplate;
            else if (item is SeparationViewModel)
                return this.SeparationTemplate;
            else if (item is MergeViewModel)
                return this.MergeTemplate;
            else if (item is DupRemovalViewModel)
                return this.DupRemovalTemplate;
            else if (item is PackageViewModel)
                return this.PackageTemplate;
            else if (item is SortViewModel)
                return this.SortTemplate;
            else if (item is RemovalViewModel)
                return this.RemovalTemplate;
            else if (item is ZoneRemovalViewModel)
                return this.ZoneRemovalTemplate;
            else if (item is RecognitionViewModel)
                return this.RecognitionTemplate;
            else if (item is RoutingViewModel)
                return this.RoutingTemplate;
            else if (item is ScriptActivityViewModel)
                return this.ScriptTemplate;
            else if (item is ClassificationViewModel)
                return this.ClassificationTemplate;
            else if (item is EmailNotificationViewModel)
                return this.EmailNotificationTemplate;
            else if (item is ArchivingViewModel)
                return this.ArchivingTemplate;
            else if (item is ExtInfoExportViewModel)
                return this.ExtInfoExportTemplate;
			else if (item is GeneralSettingsViewModel)
				return this.GeneralSettingsTemplate;
			else if (item is KcSettingsViewModel)
				return this.KcSettingsTemplate;
			else if (item is BarcodeAnnotationViewModel)
                return this.BarcodeAnnotationTemplate;
            else if (item is TextAnnotationViewModel)
                return this.TextAnnotationTemplate;
            else if (item is BaseImportSettingsViewModel)
                return this.ContentSettingsTemplate;
            else if (item is BaseAccountsViewModel)
                return this.AccountsTemplate;
            else
                return base.SelectTemplate(item, container);
        }

    }
}
