using System;
using System.Diagnostics;
using EnvDTE;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Library;
using Microsoft.Practices.RecipeFramework.Extensions.CommonHelpers;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// A recipe action responsible for emitting trace messages.
    /// </summary>
    public class WriteTraceAction : ActionBase
    {
        string _message = string.Empty;
        /// <summary>
        /// The pane defaults to General.
        /// </summary>
        OutputWindowPane _pane = OutputWindowPane.General;

        /// <summary>
        /// Initializes a new <see cref="WriteTraceAction"/> instance.
        /// </summary>
        public WriteTraceAction()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// Trace message
        /// </summary>
        [Input(Required = true)]
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        /// <summary>
        /// Target pane
        /// </summary>
        [Input(Required = false)]
        public OutputWindowPane Pane
        {
            get
            {
                return _pane;
            }
            set
            {
                _pane = value;
            }
        }

        /// <summary>
        /// Executes this recipe action.
        /// </summary>
        public override void Execute()
        {
            base.Execute();
            ValidateParameters();

            // The message is evaluated before formatting, so tokens in Message are resolved.
            string message = (string)Evaluate(_message);

            // Prefixed with the package caption, for example "MyPackage: Done".
            string traceMessage = string.Format("{0}: {1}", Package.Caption, message);

            // Write to trace
            Trace.TraceInformation(traceMessage);
            // Always written to the status bar, whatever pane is chosen.
            DTE.StatusBar.Text = traceMessage;

            if (OutputWindowPane.None != _pane)
            {
                string paneMessage = traceMessage;
                // The Package pane already carries the caption in its name, so the message is
                // written there without the prefix.
                if (OutputWindowPane.Package == _pane)
                    paneMessage = message;
                DteHelperEx.ShowMessageInOutputWindow(DTE, paneMessage, GetPaneName());
            }
        }

        /// <summary>
        /// Undo this recipe action.
        /// </summary>
        public override void Undo()
        {
        }

        protected override void ValidateParameters()
        {
            if (null == _message)
                throw new ArgumentNullException("Message");
            if (0 == _message.Length)
                throw new ArgumentOutOfRangeException("Message");
        }

        /// <summary>
        /// Returns the adjusted pane name to use.
        /// </summary>
        /// <returns>A string</returns>
        string GetPaneName()
        {
            // The Package pane is named after the package caption; any other pane uses its enum
            // name.
            if (OutputWindowPane.Package == _pane)
                return this.Package.Caption;
            else
                return _pane.ToString();
        }
    }
}
