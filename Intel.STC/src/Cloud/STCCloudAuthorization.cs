/*
 * Starts cloud authorization jobs through a COM authorizer and routes each asynchronous result to
 * the callback supplied when that job was started. CheckCloudAuthorization gets a job ID from the
 * authorizer and registers the callback under it. The authorizer's AuthorizationUpdate event later
 * delivers XML for a job ID, which is parsed into a message and signalled into the same callback
 * table, so the result reaches its callback whether it arrives before or after registration.
 * Failures on both paths are logged and turned into messages that carry the exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

using Intel.STC.Api;
using BrideNo;

namespace Intel.STC.Cloud
{
    public class STCCloudAuthorization
    {
        private STCCloudAuthorizer _comAuth = null;
        private CallbackTable<uint, STCCloudAuthorizationMessage> _authorizationCallbacks = new CallbackTable<uint, STCCloudAuthorizationMessage>();
        private STCApplicationId _appId = null;

        /// <summary>
        /// Takes the authorizer of the registered application gadget and listens for its results.
        /// </summary>
        internal STCCloudAuthorization(STCGadget2 gadget, STCApplicationId appId)
        {
            _appId = appId;
            // The authorizer is requested by the interface's GUID and cast to that interface.
            // Subscribing here means updates are caught for every job started later.
            Guid iid = typeof(STCCloudAuthorizer).GUID;
            object authorizer;
            gadget.CreateAuthorizer(ref iid, out authorizer);
            _comAuth = (STCCloudAuthorizer)authorizer;
            _comAuth.AuthorizationUpdate += _comAuth_AuthorizationUpdate;
        }

        public STCApplicationId ApplicationID
        {
            get { return _appId; }
            private set { _appId = value; }
        }

        /// <summary>
        /// Returns true only when the property was handed to the authorizer. It returns false when
        /// there is no authorizer or the authorizer raised a COMException; other exceptions reach
        /// the caller.
        /// </summary>
        public bool OverrideConnectionServer(string server)
        {
            bool output = false;
            try
            {
                if (_comAuth != null)
                {
                    _comAuth.SetExtendedAppProperty("ConnectionServer", server);
                    output = true;
                }
            }
            catch (COMException) { }
            return output;
        }

        public void CheckCloudAuthorization(MessageEventHandler<STCCloudAuthorizationMessage> callback)
        {
            try
            {
                if (_comAuth != null)
                {
                    outputDebugToAgent(STCLoggingLevel.LogLevel_Info,
                        "Checking cloud authorization.");

                    uint authJobID;
                    // The authorizer assigns the job ID. The job's result arrives later through
                    // AuthorizationUpdate, possibly before the registration below runs.
                    _comAuth.CheckCloudAuthorization(null, out authJobID);
                    _authorizationCallbacks.registerCallback(authJobID, callback);
                }
            }
            catch (Exception ex)
            {
                outputDebugToAgent(STCLoggingLevel.LogLevel_Error,
                    String.Format("Exception occurred while checking cloud authorization! : {0}", ex.Message.ToString()));

                // No job ID exists on this path, so the callback is called at once with the
                // exception and INVALID_REQUEST_ID instead of going through the table.
                if (callback != null)
                {
                    callback.Invoke(this, new STCCloudAuthorizationMessage(ex, AuthorizationEvent.INVALID_REQUEST_ID));
                }
            }
        }
        
        #region Authorizer Callbacks

        private void _comAuth_AuthorizationUpdate(string authJobResultXML, uint authJobID)
        {
            outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose,
                String.Format("Authorization updated. : authJobID = {0} : authJobResultXML = {1}", authJobID.ToString(), authJobResultXML.ToString()));

            STCCloudAuthorizationMessage message = null;
            try
            {
                XmlDocument response = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities named in
                // the result XML.
                response.XmlResolver = null;
                try
                {
                    response.LoadXml(authJobResultXML);
                    message = new STCCloudAuthorizationMessage(response, authJobID);
                    outputDebugToAgent(STCLoggingLevel.LogLevel_Info,
                        String.Format("Firing authorization update event. : authJobID = {0} : result = {1}", authJobID.ToString(), message.StatusCode.ToString()));
                }
                catch(Exception ex)
                {
                    // Kept under authJobID so the callback waiting on it gets the error.
                    message = new STCCloudAuthorizationMessage(ex, authJobID);
                    outputDebugToAgent(STCLoggingLevel.LogLevel_Error,
                        String.Format("Exception occurred handling authorization update! : authJobID = {0} : {1}", authJobID.ToString(), ex.Message.ToString()));
                }

            }
            catch(Exception ex)
            {
                message = new STCCloudAuthorizationMessage(ex, authJobID);
                outputDebugToAgent(STCLoggingLevel.LogLevel_Error,
                    String.Format("Exception occurred handling authorization update! : authJobID = {0} : {1}", authJobID.ToString(), ex.Message.ToString()));
            }

            // Both catch paths also assign a message, so a parsing error still completes the
            // callback waiting on this job.
            if (message != null)
            {
                _authorizationCallbacks.signal(this, message);
            }
        }
        #endregion

        private void outputDebugToAgent(STCLoggingLevel eLevel, string logMsg)
        {
            // Any logging failure is swallowed, so a log call never interrupts authorization
            // handling.
            try
            {
                Guid appGuid;
                // Logs under the framework GUID when no application ID is set.
                if (ApplicationID != null)
                    appGuid = ApplicationID.ApplicationGuid;
                else
                    appGuid = STCLogging.FRAMEWORK_APP_GUID;

                STCLogging.DebugLogToAgent(appGuid, STCLoggingModule.LogModule_Registration, eLevel, logMsg, 0, null);
            }
            catch { }
        }
    }
}
