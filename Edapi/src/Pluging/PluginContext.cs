/*
 * Gives plugins access to the host's download manager, transfer factory, named forms and
 * variables, so they can queue transfers and add or remove matchers. Each operation does nothing
 * when the manager or factory it needs is unset, so the host must assign TransferManagement and
 * TransferFactory first. Subclasses supply variable storage through GetVar and SetVar.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Edapi.Downloading;
using Edapi.Managers;

namespace Edapi.Pluging
{
    /// <summary>
    /// Context of the plugin, public data and variables of the main application.
    /// </summary>
    public abstract class PluginContext
    {
        private AbstractDownloadManager _transferManager;
        private TransferFactory _transferFactory;
        
        private Dictionary<string, Form> _applicationForms;
        private Dictionary<string, string> _applicationVars;

        public PluginContext()
        {
            // Only the form dictionary is created here; ApplicationVars stays null until assigned.
            ApplicationForms = new Dictionary<string, Form>();
        }

        public void MatchAndQueue(string destination, string target)
        {
            // If either reference is unset, the call returns silently and no transfer is built.
            if (TransferManagement != null && TransferFactory != null)
                TransferManagement.QueueDownload(TransferFactory.Instance.MakeTransfer(destination, target));
        }

        public void RegisterMatcher(TransferMatcher aMatcher)
        {
            // A null matcher is ignored rather than added.
            if (TransferFactory != null && aMatcher != null)
                TransferFactory.Matchers.Add(aMatcher);
        }

        public void UnregisterMatcher(TransferMatcher aMatcher)
        {
            if (TransferFactory != null)
                TransferFactory.Matchers.Remove(aMatcher);
        }

        public Form GetForm(string formName)
        {
            Form rtn = null;
            // An unknown name, or a null ApplicationForms, yields null.
            if (ApplicationForms != null)
                ApplicationForms.TryGetValue(formName, out rtn);
            return rtn;
        }
        
        public abstract string GetVar(string key);
        public abstract void SetVar(string key, string value);

        public AbstractDownloadManager TransferManagement
        {
            get { return _transferManager; }
            set { _transferManager = value; }
        }
        public TransferFactory TransferFactory
        {
            get { return _transferFactory; }
            set { _transferFactory = value; }
        }

        public Dictionary<string, Form> ApplicationForms
        {
            get { return _applicationForms; }
            set { _applicationForms = value; }
        }

        public Dictionary<string, string> ApplicationVars
        {
            get { return _applicationVars; }
            set { _applicationVars = value; }
        }
    }
}
