/*
 * Shows recorded structure logs (.obl JSON files) from a folder and lets the user step through the
 * activities each log recorded. Choosing a log deserializes it with type names restricted by a
 * binder, fills the step list and jumps to step 0. Moving to a step redraws the document diagram
 * on the dialog, lists that step's extraction results and sets a status string. Selecting a
 * document lists its own results. The step up/down commands move the index within the log's items
 * and re-evaluate whether they can execute whenever the log or step changes.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEStructures;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.NavigationView;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class StructureLogDialogViewModel : ViewModelBase
    {

        #region Constructors

        /// <summary>
        /// Lists the names of the .obl files in the folder, without extension, for the log picker.
        /// If the folder is blank or missing, the list stays empty.
        /// </summary>
        public StructureLogDialogViewModel(String logFolder)
        {
            LogFolder = logFolder;

            if (!String.IsNullOrWhiteSpace(LogFolder) &&  Directory.Exists(LogFolder))
            {
                DirectoryInfo directory = new DirectoryInfo(LogFolder);
                FileInfo[] files = directory.GetFiles("*.obl");
                foreach (FileInfo file in files)
                {
                    Logs.Add(file.Name.Replace(".obl", ""));
                }
            }
        }     
        #endregion
               
        private StructureLog activeLog;
        /// <summary>
        /// Setting a log re-evaluates both step commands, because their enabled state depends on
        /// the log's item count.
        /// </summary>
        public StructureLog ActiveLog
        {
            get
            {
                return activeLog;
            }
            set
            {
                activeLog = value;
                StepUpCommand.InvalidateCanExecute();
                StepDownCommand.InvalidateCanExecute();
            }
        }

        public String LogFolder { get; set; }

        /// <summary>
        /// Must be set before a step is selected, since the step index setter calls it to draw the
        /// diagram.
        /// </summary>
        public StructureLogDialog Dialog { get; set; }

        private string processString;

        public string ProcessString
        {
            get { return processString; }
            set { processString = value;
                OnPropertyChanged("ProcessString");
            }
        }

        private RadObservableCollection<IExtractionResult> extractionResultsBatch;

        public RadObservableCollection<IExtractionResult> ExtractionResultsBatch
        {
            get
            {
                if (extractionResultsBatch == null)
                {
                    extractionResultsBatch = new RadObservableCollection<IExtractionResult>();
                }
                return extractionResultsBatch;
            }
        }

        private RadObservableCollection<IExtractionResult> extractionResultsDocument;

        public RadObservableCollection<IExtractionResult> ExtractionResultsDocument
        {
            get
            {
                if (extractionResultsDocument == null)
                {
                    extractionResultsDocument = new RadObservableCollection<IExtractionResult>();
                }
                return extractionResultsDocument;
            }            
        }

        private string activeStep;

        public string ActiveStep
        {
            get { return activeStep; }
            set { activeStep = value;
                OnPropertyChanged("ActiveStep");
                StepUpCommand.InvalidateCanExecute();
                StepDownCommand.InvalidateCanExecute();
            }
        }

        private int activeStepIndex;

        /// <summary>
        /// Indexes ActiveLog.Items and Steps with the new value, so it needs a loaded log and a
        /// value in 0..Items.Count-1. The setter redraws the diagram, replaces the batch results
        /// (sorted by field name, left empty when the step has none) and updates the status text.
        /// It then re-evaluates the commands and selects the matching step name.
        /// </summary>
        public int ActiveStepIndex
        {
            get { return activeStepIndex; }
            set { activeStepIndex = value;
                Dialog.GenerateRadDiagram(ActiveLog.Items[value].Documents);
                ExtractionResultsBatch.Clear();
                if (ActiveLog.Items[value].ExtractionResults != null)
                    ExtractionResultsBatch.AddRange(ActiveLog.Items[value].ExtractionResults?.Results.OrderBy(p => p.ExtractionField.Name));
                ProcessString = $"Index:  {value} - ActivityName: {ActiveLog.Items[value].ActivityName} - ProfileName: {ActiveLog.Items[value].ProfileName}";
                OnPropertyChanged("ActiveStepIndex");
                StepUpCommand.InvalidateCanExecute();
                StepDownCommand.InvalidateCanExecute();
                ActiveStep = Steps[value];
            }
        }

        private WorkflowDocument selectedDocument;
        /// <summary>
        /// Replaces the document result list with the selected document's results, sorted by field
        /// name. The list is left empty when the selection is cleared.
        /// </summary>
        public WorkflowDocument SelectedDocument
        {
            get
            {
                return selectedDocument;
            }
            set
            {
                selectedDocument = value;
                extractionResultsDocument.Clear();
                if (value != null)
                    extractionResultsDocument.AddRange(SelectedDocument.ExtractionResults.Results.OrderBy(p => p.ExtractionField.Name));
            }
        }

        private DelegateCommand stepDownCommand;
        /// <summary>
        /// Moves to the next, higher index. For example, with 5 items it is enabled for indexes 0
        /// to 3 and disabled at 4.
        /// </summary>
        public DelegateCommand StepDownCommand
        {
            get
            {
                if (stepDownCommand == null)
                {
                    stepDownCommand = new DelegateCommand(p =>
                    {
                        StepDown();
                    }, p =>
                    {
                        return ActiveLog != null && ActiveStepIndex < ActiveLog.Items.Count -1 ;
                    });
                }
                return stepDownCommand;
            }
        }

        private DelegateCommand stepUpCommand;
        /// <summary>
        /// Moves to the previous index and is disabled at step 0.
        /// </summary>
        public DelegateCommand StepUpCommand
        {
            get
            {
                if (stepUpCommand == null)
                {
                    stepUpCommand = new DelegateCommand(p =>
                    {
                        StepUp();
                    }, p =>
                    {
                        return ActiveLog != null && ActiveStepIndex > 0;
                    });
                }
                return stepUpCommand;
            }
        }

        private string selectedLog;

        /// <summary>
        /// The log must be loaded before ActiveStepIndex is set to 0, because that setter reads the
        /// log's items and the step names filled by LoadLog.
        /// </summary>
        public string SelectedLog
        {
            get { return selectedLog; }
            set 
            { 
                selectedLog = value; 
                OnPropertyChanged("SelectedLog");
                LoadLog(value);
                ActiveStepIndex = 0;
            }
        }

        private RadObservableCollection<string> logs;

        public RadObservableCollection<string> Logs
        {
            get
            {
                if (logs == null)
                {
                    logs = new RadObservableCollection<string>();
                }
                return logs;
            }            
        }

        private RadObservableCollection<string> steps;


        public RadObservableCollection<string> Steps
        {
            get
            {
                if (steps == null)
                {
                    steps = new RadObservableCollection<string>();
                }
                return steps;
            }
        }  

        /// <summary>
        /// Reads "&lt;folder&gt;/&lt;name&gt;.obl". The settings preserve object references and let
        /// assignment replace existing collections. Type names embedded in the JSON are resolved
        /// only through LogTypesBinder. The step names are rebuilt from each item's activity name
        /// in log order, so step i matches item i.
        /// </summary>
        private void LoadLog(String logName)
        {
            using (StreamReader streamReader = new StreamReader(Path.Combine(LogFolder, logName) + ".obl"))
            using (JsonTextReader reader = new JsonTextReader(streamReader))
            {
                JsonSerializer serializer = new JsonSerializer
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                    PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                    DefaultValueHandling = DefaultValueHandling.Ignore,
                    ContractResolver = new WritablePropertiesOnlyResolver(),
                    TypeNameHandling = TypeNameHandling.Auto,
                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                    SerializationBinder = new LogTypesBinder()
                };
                ActiveLog = serializer.Deserialize<StructureLog>(reader);
            }

            Steps.Clear();
            ActiveLog.Items.ForEach(p =>
            {
                Steps.Add(p.ActivityName);
            });
                   
        }

        /// <summary>
        /// Resolves type names with Json.NET's default binder, then throws a
        /// JsonSerializationException for any type that IsAllowed rejects. Writing type names is
        /// passed straight to the default binder.
        /// </summary>
        private sealed class LogTypesBinder : ISerializationBinder
        {
            private readonly DefaultSerializationBinder inner = new DefaultSerializationBinder();

            public Type BindToType(string assemblyName, string typeName)
            {
                Type type = inner.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException($"Type '{typeName}' is not permitted in a structure log.");
                return type;
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                inner.BindToName(serializedType, out assemblyName, out typeName);
            }

            /// <summary>
            /// Arrays are checked by element type, and constructed generics by their definition and
            /// every type argument. For example, List&lt;T&gt; with T in a CE namespace passes, but
            /// Dictionary&lt;string, object&gt; fails because object is in System. A constructed
            /// Nullable&lt;int&gt; passes through the Nullable&lt;&gt; definition check. Any other
            /// type passes only if its namespace is one of the two collection namespaces or starts
            /// with "CE" or "VeltaRio".
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                    return IsAllowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(Nullable<>))
                    return true;
                string ns = type.Namespace ?? String.Empty;
                return ns == "System.Collections.Generic" || ns == "System.Collections.ObjectModel"
                    || ns.StartsWith("CE") || ns.StartsWith("VeltaRio");
            }
        }

        private void StepUp()
        {
            if (ActiveStepIndex > 0)
                ActiveStepIndex--;
        }

        private void StepDown()
        {
            if (ActiveStepIndex < ActiveLog.Items.Count -1)
                ActiveStepIndex++;
        }
    }
}
