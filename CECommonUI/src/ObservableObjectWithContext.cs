/*
 * Base view model that builds a context menu of insertable field placeholders and writes the
 * chosen placeholder into the string property that was last edited. ComposeContextMenuFields fills
 * ContextMenuItems with groups whose leaf items carry keys such as "FIELDSGENERAL{value}" and are
 * bound to RunContextCommand. Extra groups come from workflow activities found by walking up the
 * view-model tree. When a leaf fires, RunContext strips the key prefix, or reads the clipboard for
 * PASTE, and passes the text to AddValueToField. That method inserts at LastCaretIndex into the
 * property named by LastPropertyInfo, so editing code must set both before a menu item is run.
 */
using CECommon.Interfaces;
using CECommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using Microsoft.CSharp.RuntimeBinder;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace CECommonUI
{
    public abstract class ObservableObjectWithContext : ViewModelBase, IContextMenu, IFieldValueInsert, IDisposable
    {
        /// <summary>
        /// Created on first access of RunContextCommand, so every menu item built from then on
        /// shares one command instance.
        /// </summary>
        private Telerik.Windows.Controls.DelegateCommand runContextCommand;

        /// <summary>
        /// Stays null until the ContextMenuItems getter first runs. Once created, the same
        /// collection is cleared and refilled on each rebuild rather than replaced.
        /// </summary>
        private RadObservableCollection<ContextMenuItem> contextMenuItems = null;
        /// <summary>
        /// AutoGenerateField = false keeps this property out of UI fields generated from data
        /// annotations; the same applies to the other marked properties.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public RadObservableCollection<ContextMenuItem> ContextMenuItems
        {
            get
            {
                if (contextMenuItems == null)
                    contextMenuItems = new RadObservableCollection<ContextMenuItem>();
                return contextMenuItems;
            }
        }
        [Display(AutoGenerateField = false)]
        public DelegateCommand RunContextCommand
        {
            // Lazily creates the command. The parameter is cast with "as string", so a non-string
            // parameter reaches RunContext as null.
            get
            {
                if (runContextCommand == null)
                    runContextCommand = new Telerik.Windows.Controls.DelegateCommand((param) =>
                    {
                        RunContext(param as string);
                    });
                return runContextCommand;
            }
        }
        public virtual void ComposeContextMenu() { }
        public virtual void ComposeContextMenuTree() { }
        /// <summary>
        /// Rebuilds the whole menu in a fixed order: two import groups, reporting, optional error,
        /// general and function, then activity-driven groups, PASTE and optional Remove.
        /// mainFieldsOnly stops after the function group. isRulesLevel takes every filtered
        /// workflow activity instead of only those linked to the nearest container. isRemove
        /// appends the Remove entry.
        /// </summary>
        public void ComposeContextMenuFields(bool isErr = false, bool isRemove = false, bool mainFieldsOnly = false, bool isRulesLevel = false)
        {
            // Batches the Clear and Adds into one change notification. Both exits, the early
            // return and the end of the method, call ResumeNotifications.
            ContextMenuItems.SuspendNotifications();
            ContextMenuItems.Clear();

            ContextMenuItem cmi = null;
            cmi = new ContextMenuItem("FIELDSIMPORT", CECommonUI.Properties.Resources.ContextMenu_MessageFields);
            List <KeyValuePair<string, string>> fields_import_message_archive = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsImportMessageArchive>();
            foreach (KeyValuePair<string, string> s in fields_import_message_archive)
            {
                // Every leaf key has the form PREFIX{value}, and RunContext later reduces it to
                // {value}. For example, a value of Name yields the key FIELDSIMPORT{Name} and the
                // label {Name}.
                cmi.SubItems.Add(new ContextMenuItem("FIELDSIMPORT{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
            }
            // Since every key shares the FIELDSIMPORT{ prefix, ordering by Key sorts by value.
            // Only the two import groups are sorted; later groups keep enum order.
            cmi.SubItems = cmi.SubItems.OrderBy(p => p.Key).ToList();
            ContextMenuItems.Add(cmi);
            // This second group reuses the header key FIELDSIMPORT, so the message and file import
            // groups cannot be told apart by their key.
            cmi = new ContextMenuItem("FIELDSIMPORT", CECommonUI.Properties.Resources.ContextMenu_FileFields);
            List <KeyValuePair<string, string>> fields_import_file_archive = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsImportFileArchive>();
            foreach (KeyValuePair<string, string> s in fields_import_file_archive)
            {
                cmi.SubItems.Add(new ContextMenuItem("FIELDSIMPORT{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
            }
            cmi.SubItems = cmi.SubItems.OrderBy(p => p.Key).ToList();
            ContextMenuItems.Add(cmi);
            cmi = new ContextMenuItem("FIELDSREPORT", CECommonUI.Properties.Resources.ContextMenu_ReportingFields);
            List<KeyValuePair<string, string>> fields_report = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsReporting>();
            foreach (KeyValuePair<string, string> s in fields_report)
            {
                cmi.SubItems.Add(new ContextMenuItem("FIELDSREPORT{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
            }
            ContextMenuItems.Add(cmi);
            if (isErr)
            {
                cmi = new ContextMenuItem("FIELDSERROR", CECommonUI.Properties.Resources.ContextMenu_ExceptionFields);
                List<KeyValuePair<string, string>> fields_exception = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsError>();
                foreach (KeyValuePair<string, string> s in fields_exception)
                {
                    cmi.SubItems.Add(new ContextMenuItem("FIELDSERROR{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                }
                ContextMenuItems.Add(cmi);
            }
            cmi = new ContextMenuItem("FIELDSGENERAL", CECommonUI.Properties.Resources.ContextMenu_GeneralFields);
            List <KeyValuePair<string, string>> fields_general = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsGeneral>();
            foreach (KeyValuePair<string, string> s in fields_general)
            {
                cmi.SubItems.Add(new ContextMenuItem("FIELDSGENERAL{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
            }
            ContextMenuItems.Add(cmi);
            cmi = new ContextMenuItem("FIELDSFUNCTION", CECommonUI.Properties.Resources.ContextMenu_FunctionFields);
            List <KeyValuePair<string, string>> fields_function = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsFunction>();
            foreach (KeyValuePair<string, string> s in fields_function)
            {
                cmi.SubItems.Add(new ContextMenuItem("FIELDSFUNCTION{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
            }
            ContextMenuItems.Add(cmi);
            if (mainFieldsOnly)
            {
                ContextMenuItems.ResumeNotifications();
                return;
            }

            // The ContextMenuItem(true) entry goes between the main field groups and the
            // activity-driven groups.
            ContextMenuItems.Add(new ContextMenuItem(true));

            // The non-short-circuit | evaluates the cast even when isRulesLevel is true. The cast
            // throws unless this object is a TreeViewItemViewModel.
            if (((TreeViewItemViewModel)this).Parent != null | isRulesLevel)
            {
                var parent = ((TreeViewItemViewModel)this).Parent;
                // Outside rules level, the loop climbs ancestors until it finds an
                // IWorkflowViewModel, leaving parent null if none exists. At rules level, parent
                // stays the direct Parent.
                if (!isRulesLevel)
                    for (; parent != null && !(parent is IWorkflowViewModel); parent = parent.Parent) ;
                if (parent != null)
                {
                    // Steps up one more level when the chosen node sits directly under a workflow.
                    // At rules level, the node's parent must then be the workflow itself or a
                    // child of it, or the cast below throws.
                    if ((parent.Parent is IWorkflowViewModel))
                        parent = parent.Parent;
                    var wf = ((IWorkflowViewModel)parent).IWorkflow;

                    //отсев системных и в том числе лога действий
                    var activityContainerItems = wf.Activities.Where(p => p.ActivityType != CECommon.ActivityTypes.EmailMessageComplete && p.ActivityType != CECommon.ActivityTypes.EmailMessageSend && p.ActivitySettings.IsDefault == false).ToList();
                    var parentActivity = new List<IActivityContainer>();

                    if(isRulesLevel)
                        parentActivity = activityContainerItems;
                    else
                    {
                        // Uses dynamic to find the nearest ancestor that has an ActivityContainer
                        // member. A RuntimeBinderException means the member is absent, so the walk
                        // moves on. A member that returns null still stops the walk. parentItem
                        // ends null if no ancestor has the member.
                        dynamic parentItem = ((TreeViewItemViewModel)this).Parent;
                        while (parentItem != null)
                        {
                            try
                            {
                                _ = parentItem.ActivityContainer;
                                break;
                            }
                            catch (RuntimeBinderException)
                            {
                                parentItem = parentItem.Parent;
                            }
                        }
                        if (parent != null && parentItem != null)
                        {
                            foreach (var activityContainerItem in activityContainerItems)
                            {
                                // Keeps only the activities for which the workflow's
                                // HasEndPointActivity returns true against the container found
                                // above. The Contains check prevents duplicates in parentActivity.
                                if (wf.HasEndPointActivity(activityContainerItem, parentItem.ActivityContainer))
                                {
                                    if (!parentActivity.Contains(activityContainerItem))
                                        parentActivity.Add(activityContainerItem);
                                }
                            }
                        }
                    }

                    foreach (var item in parentActivity)
                    {
                        // The archive group is added at most once. Both the MoveDocument and the
                        // ExportDocuments checks test the same FIELDSARCHIVE key, so whichever
                        // matching activity comes first creates it. Unlike the annotation,
                        // separation and classification groups, it is not followed by a
                        // ContextMenuItem(true) entry.
                        if (!ContextMenuItems.Any(p=> p.Key != null && p.Key.StartsWith("FIELDSARCHIVE")))
                        {
                            if (item.ActivityType == CECommon.ActivityTypes.MoveDocument)
                            {
                                cmi = new ContextMenuItem("FIELDSARCHIVE", CECommonUI.Properties.Resources.ContextMenu_ArchiveFields);
                                List<KeyValuePair<string, string>> fields_archive = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsArchivingValues>();
                                foreach (KeyValuePair<string, string> s in fields_archive)
                                {
                                    cmi.SubItems.Add(new ContextMenuItem("FIELDSARCHIVE{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                                }
                                ContextMenuItems.Add(cmi);
                            }
                        }

                        if (!ContextMenuItems.Any(p => p.Key != null && p.Key.StartsWith("FIELDSARCHIVE")))
                        {
                            if (item.ActivityType == CECommon.ActivityTypes.ExportDocuments)
                            {
                                cmi = new ContextMenuItem("FIELDSARCHIVE", CECommonUI.Properties.Resources.ContextMenu_ArchiveFields);
                                List<KeyValuePair<string, string>> fields_archive = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsArchivingValues>();
                                foreach (KeyValuePair<string, string> s in fields_archive)
                                {
                                    cmi.SubItems.Add(new ContextMenuItem("FIELDSARCHIVE{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                                }
                                ContextMenuItems.Add(cmi);
                            }
                        }

                        if (!ContextMenuItems.Any(p => p.Key != null && p.Key.StartsWith("FIELDSANNOTATIONOUTPUT")))
                        {
                            if (item.ActivityType == CECommon.ActivityTypes.AnnotationOutput)
                            {
                                cmi = new ContextMenuItem("FIELDSANNOTATIONOUTPUT", CECommonUI.Properties.Resources.ContextMenu_AnnotationFields);
                                List<KeyValuePair<string, string>> fields_annotation_output = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsAnnotationOutput>();
                                foreach (KeyValuePair<string, string> s in fields_annotation_output)
                                {
                                    cmi.SubItems.Add(new ContextMenuItem("FIELDSANNOTATIONOUTPUT{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                                }
                                // Uses the backing field directly; it is the same collection as
                                // ContextMenuItems, because the getter already created it at the
                                // start of the method.
                                contextMenuItems.Add(cmi);
                                ContextMenuItems.Add(new ContextMenuItem(true));
                            }
                        }

                        if (!ContextMenuItems.Any(p => p.Key != null && p.Key.StartsWith("FIELDSSEPARATION")))
                        {
                            if (item.ActivityType == CECommon.ActivityTypes.Separation)
                            {
                                cmi = new ContextMenuItem("FIELDSSEPARATION", CECommonUI.Properties.Resources.ContextMenu_SeparationFields);
                                List<KeyValuePair<string, string>> fields_separation = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsSeparation>();
                                foreach (KeyValuePair<string, string> s in fields_separation)
                                {
                                    cmi.SubItems.Add(new ContextMenuItem("FIELDSSEPARATION{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                                }
                                ContextMenuItems.Add(cmi);
                                ContextMenuItems.Add(new ContextMenuItem(true));
                            }
                        }

                        if (!ContextMenuItems.Any(p => p.Key != null && p.Key.StartsWith("FIELDSCLASSIFICATION")))
                        {
                            if (item.ActivityType == CECommon.ActivityTypes.DocumentClassification)
                            {
                                cmi = new ContextMenuItem("FIELDSCLASSIFICATION", CECommonUI.Properties.Resources.ContextMenu_ClassificationFields);
                                List<KeyValuePair<string, string>> fields_document_classification = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsClassification>();
                                foreach (KeyValuePair<string, string> s in fields_document_classification)
                                {
                                    cmi.SubItems.Add(new ContextMenuItem("FIELDSCLASSIFICATION{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                                }
                                ContextMenuItems.Add(cmi);
                                ContextMenuItems.Add(new ContextMenuItem(true));
                            }
                        }

                        if (!ContextMenuItems.Any(p => p.Key != null && p.Key.StartsWith("FIELDSEXTRACTION")))
                        {
                            if (item.ActivityType == CECommon.ActivityTypes.Extraction)
                            {
                                // The first Extraction activity builds one group covering every
                                // Extraction activity in parentActivity. The key check then blocks
                                // later Extraction activities from adding it again.
                                List<IActivityContainer> itemCollection = parentActivity.Where(p => p.ActivityType == CECommon.ActivityTypes.Extraction).ToList();
                                if (itemCollection.Any())
                                {
                                    cmi = new ContextMenuItem("FIELDSEXTRACTION", CECommonUI.Properties.Resources.ContextMenu_ExtractionFields);
                                    List<IExtractionField> extractionFields = new List<IExtractionField>();
                                    foreach (IActivityContainer ic in itemCollection)
                                    {
                                        // Creates one submenu per activity, labelled with its name
                                        // or an empty string when the name is null. Under it sit a
                                        // batch-field list and a document-field list, each sorted
                                        // by field name. The submenu headers have empty keys and
                                        // no command.
                                        ContextMenuItem menuItem = new ContextMenuItem("", ic.Name ?? "");
                                        extractionFields.Clear();
                                        ((IExtractionSettings)ic.ActivitySettings).LoadAllExtractionFields().Where(p => p.FieldType == CECommon.Interfaces.FieldTypes.Batch).ToList().ForEach(p => extractionFields.Add(p));
                                        ContextMenuItem subMenuItem = new ContextMenuItem("", CECommonUI.Properties.Resources.ContextMenu_BatchFields);
                                        foreach(IExtractionField field in extractionFields.OrderBy(p => p.Name))
                                        {
                                            // Batch fields are keyed {CEBField<name>} and document
                                            // fields {CEField<name>}. For example, a batch field
                                            // Total becomes FIELDSEXTRACTION{CEBFieldTotal}, which
                                            // RunContext turns into {CEBFieldTotal}.
                                            subMenuItem.SubItems.Add(new ContextMenuItem("FIELDSEXTRACTION{CEBField" + field.Name + "}", field.Name, RunContextCommand));
                                        }
                                        extractionFields.Clear();
                                        ((IExtractionSettings)ic.ActivitySettings).LoadAllExtractionFields().Where(p => p.FieldType == CECommon.Interfaces.FieldTypes.Document).ToList().ForEach(p => extractionFields.Add(p));
                                        ContextMenuItem subMenuItem2 = new ContextMenuItem("", CECommonUI.Properties.Resources.ContextMenu_DocumentFields);
                                        foreach (IExtractionField field in extractionFields.OrderBy(p => p.Name))
                                        {
                                            subMenuItem2.SubItems.Add(new ContextMenuItem("FIELDSEXTRACTION{CEField" + field.Name + "}", field.Name, RunContextCommand));
                                        }
                                        menuItem.SubItems.Add(subMenuItem);
                                        menuItem.SubItems.Add(subMenuItem2);
                                        cmi.SubItems.Add(menuItem);
                                    }
                                    ContextMenuItems.Add(cmi);
                                }
                            }
                        }

                        // The FIELDSKC and FIELDSALFRESCO groups have no key check, so each
                        // matching activity in parentActivity adds its own copy of the group.
                        if (item.ActivityType == CECommon.ActivityTypes.KofaxCaptureJob)
                        {
                            cmi = new ContextMenuItem("FIELDSKC", CECommonUI.Properties.Resources.ContextMenu_KofaxCaptureFields);
                            List<KeyValuePair<string, string>> fields_kc = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsKofaxCapture>();
                            foreach (KeyValuePair<string, string> s in fields_kc)
                            {
                                cmi.SubItems.Add(new ContextMenuItem("FIELDSKC{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                            }
                            ContextMenuItems.Add(cmi);
                        }

                        if (item.ActivityType == CECommon.ActivityTypes.Alfresco)
                        {
                            cmi = new ContextMenuItem("FIELDSALFRESCO", CECommonUI.Properties.Resources.ContextMenu_AlfrescoFields);
                            List<KeyValuePair<string, string>> fields_alfresco = CECommon.EnumHelper.GetAllValuesAndDescriptions<CEFieldsAlfresco>();
                            foreach (KeyValuePair<string, string> s in fields_alfresco)
                            {
                                cmi.SubItems.Add(new ContextMenuItem("FIELDSALFRESCO{" + s.Value + "}", "{" + s.Value + "}", RunContextCommand));
                            }
                            ContextMenuItems.Add(cmi);
                        }
                    }
                }
            }

            // The clipboard is checked once, while the menu is built. Text copied afterwards is
            // not reflected until the menu is rebuilt.
            cmi = new ContextMenuItem("PASTE", CECommonUI.Properties.Resources.ContextMenu_Paste, RunContextCommand, Clipboard.ContainsText());
            ContextMenuItems.Add(cmi);

            if (isRemove)
            {
                ContextMenuItems.Add(new ContextMenuItem(true));
                cmi = new ContextMenuItem("Remove", CECommonUI.Properties.Resources.ContextMenu_RemoveMapping, RunContextCommand);
                ContextMenuItems.Add(cmi);
            }

            ContextMenuItems.ResumeNotifications();
        }

        protected async virtual void RunContext(string param)
        {
            // The greedy pattern removes everything from FIELDS up to the last "{" in the key and
            // puts back a single "{". For example, "FIELDSGENERAL{User}" becomes "{User}". Keys
            // without FIELDS, such as PASTE or Remove, pass through unchanged. A null param makes
            // Regex.Replace throw.
            string param1 = Regex.Replace(param, "FIELDS.*{", "{");
            // The PASTE comparison ignores case. The clipboard is read when the item runs, not
            // when the menu was built.
            if (param.ToUpper() == "PASTE")
                AddValueToField(Clipboard.GetText());
            else
                AddValueToField(param1);        
        }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name, so a property setter
        /// can call this method without arguments.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }
        [Display(AutoGenerateField = false)]
        public PropertyInfo LastPropertyInfo { get => lastPropertyInfo; set => lastPropertyInfo = value; }
        private PropertyInfo lastPropertyInfo;

        [Display(AutoGenerateField = false)]
        public int LastCaretIndex { get => lastCaretIndex; set => lastCaretIndex = value; }
        private int lastCaretIndex = 0;

        /// <summary>
        /// Inserts value at LastCaretIndex into the current text. If the property holds null, value
        /// becomes the whole text. For example, "abc" with caret 1 and "{X}" gives "a{X}bc".
        /// String.Insert throws when the caret is negative or past the end. The method returns the
        /// value read back after the set, or null when no property has been recorded.
        /// </summary>
        public string AddValueToField(string value)
        {
            if (LastPropertyInfo != null)
            {
                var currentValue = LastPropertyInfo.GetValue(this);
                string strVal = currentValue?.ToString();
                string newValue = strVal?.Insert(LastCaretIndex, value) ?? value;
                LastPropertyInfo.SetValue(this, newValue);
                return LastPropertyInfo.GetValue(this).ToString();
            }
            return null;
        }

        /// <summary>
        /// Standard dispose pattern: runs the virtual Dispose(true) and then skips finalization for
        /// this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only forwards to ViewModelBase. Subclasses that own resources override this and still
        /// call base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
