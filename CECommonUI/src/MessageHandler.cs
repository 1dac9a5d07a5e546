using System;
using CECommon;
using CECommon.Structures;

namespace CECommonUI
{
    /// <summary>
    /// The MessageHandler is responsible for taking action or events in a
    /// lower level class such as Engine or Batch and allowing those classes
    /// to send messages and error back to the main ui, such as the main message
    /// form.
    /// </summary>
    public static class MessageHandler
    {
        // Backing fields for events.
        private static Action _updateCurrentFieldError;
        private static Action<string> _message;
        
        private static Action<string> _messageRulesFlow;
        
        private static Action<string> _messageProcessFlow;
        
        private static Action<string, string> _popupMessage;
                         
        private static Action<string> _error;
                      
        private static Action<string> _errorRulesFlow;
        
        private static Action<string> _errorProcessFlow;
        
        private static Action<string, string> _popupError;
       
        private static Action<string> _fatalError;
      
        private static Func<string, string, bool> _confirm;
       
        private static Func<string, string, bool> _prompt;
       
        private static Action<string> _currentMode;
       
        private static Action<string> _batchName;
       
        private static Action<string> _documentCounter;
       
        private static Action<string> _mediaCounter;
       
        private static Action<string> _configurationFilename;

        private static Action<string> _currentLicense;

        private static Action<int> _serviceStatus;

        private static Action<object> testResults;


        private static Action<TreeViewItemViewModel> _activeTreeViewItem;




    #region Events

    /// <summary>
    /// Sends a message to the status control.
    /// </summary>
    public static Action<string> SendMessage
    {
        get => _message; 
        set => _message = value; 
    }

    /// <summary>
    /// Sends a message to the Rules Flow status control.
    /// </summary>
    public static Action<string> SendRulesFlowMessage
    {
        get => _messageRulesFlow; 
        set => _messageRulesFlow = value; 
    }

    /// <summary>
    /// Sends a message to the Process Flow status control.
    /// </summary>
    public static Action<string> SendProcessFlowMessage
    {
        get => _messageProcessFlow; 
        set => _messageProcessFlow = value; 
    }

    /// <summary>
    /// The Action to take when sending a popup message.
    /// 1st string is the window header or title.
    /// 2nd string is the message content.
    /// </summary>
    public static Action<string, string> SendPopupMessage
    {
        get => _popupMessage; 
        set => _popupMessage = value; 
    }

    /// <summary>
    /// Sends an error to the status control.
    /// </summary>
    public static Action<string> SendError
    {
        get => _error; 
        set => _error = value; 
    }

    /// <summary>
    /// Sends an error to the Rules Flow status control.
    /// </summary>
    public static Action<string> SendRulesFlowError
    {
        get => _errorRulesFlow; 
        set => _errorRulesFlow = value; 
    }

    /// <summary>
    /// Sends an error to the Process Flow status control.
    /// </summary>
    public static Action<string> SendProcessFlowError
    {
        get => _errorProcessFlow; 
        set => _errorProcessFlow = value; 
    }

    /// <summary>
    /// The Action to take when sending a popup error.
    /// 1st string is the window header or title.
    /// 2nd string is the message content.
    /// </summary>
    public static Action<string, string> SendPopupError
    {
        get => _popupError; 
        set => _popupError = value; 
    }

    /// <summary>
    /// Sends a fatal error to the ui.
    /// </summary>
    public static Action<string> SendFatalError
    {
        get => _fatalError; 
        set => _fatalError = value; 
    }

    /// <summary>
    /// Prompts the user with a confirmation. Returns true if
    /// the user clicked the OK/Yes button.
    /// </summary>
        public static Func<string, string, bool> SendConfirm
        {
            get => _confirm;
            set => _confirm = value;
        }

        /// <summary>
        /// Prompts the user with an input box. Returns true if
        /// the user clicked the Ok button.
        /// </summary>
        public static Func<string, string, bool> SendPrompt
    {
        get => _prompt; 
        set => _prompt = value; 
    }


    /// <summary>
    /// Sends the name of the current batch to the status control.
    /// </summary>
    public static Action<string> SendCurrentBatch
    {
        get => _batchName; 
        set => _batchName = value; 
    }

    /// <summary>
    /// Sends the document count to the status control.
    /// </summary>
    public static Action<string> SendDocumentCounter
    {
        get => _documentCounter; 
        set => _documentCounter = value; 
    }

    /// <summary>
    /// Sends the media count to the status control.
    /// </summary>
    public static Action<string> SendMediaCounter
    {
        get => _mediaCounter; 
        set => _mediaCounter = value; 
    }   

    /// <summary>
    /// Sends the name of the active configuration file to the status control.
    /// </summary>
    public static Action<string> SendConfigurationFilename
    {
        get => _configurationFilename; 
        set => _configurationFilename = value; 
    }

        /// <summary>
        /// Sends the status of the service to the status control.
        /// </summary>
        public static Action<int> SendServiceStatus
        {
            get => _serviceStatus;
            set => _serviceStatus = value;
        }

        /// <summary>
        /// Takes any object. Its shape depends only on the handler that is assigned.
        /// </summary>
        public static Action<object> SendTestResults
        {
            get => testResults;
            set => testResults = value;
        }

        /// <summary>
        /// Sends the active Treeview item to the status control.
        /// </summary>
        public static Action<TreeViewItemViewModel> SendActiveTreeViewItem
    {
        get => _activeTreeViewItem; 
        set => _activeTreeViewItem = value; 
    }


        /// <summary>
        /// Action to take when logging a message to the event log.
        /// 1st string is the log message.
        /// 2nd int is the message severity.
        /// </summary>
        public static Action<string, int> Log { get; set; }


        public static Action UpdateCurrentFieldError
        {
            get => _updateCurrentFieldError;
            set => _updateCurrentFieldError = value; 
        }

        #endregion
    }
}
