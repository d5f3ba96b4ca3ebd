/*
 * Carries the outcome of one cloud authorization job: the job's request ID, a status code that
 * starts as unknown, and an exception when the job failed. The request ID is exposed only through
 * IRequestID, which lets CallbackTable key results by job.
 */
using Intel.STC.Api;

using System;



namespace Intel.STC.Cloud
{
    public class AuthorizationEvent : IRequestID<uint>
    {
        /// <summary>
        /// Marks an event that is not tied to any job, such as a failure raised before a job ID was
        /// obtained.
        /// </summary>
        public const uint INVALID_REQUEST_ID = uint.MaxValue;

        private Exception _errorException = null;
        private uint _requestID = AuthorizationEvent.INVALID_REQUEST_ID;
        private STCCloudStatusCode _statusCode = STCCloudStatusCode.StcStatusUnknown;

        public AuthorizationEvent()
        {
        }

        public AuthorizationEvent(uint requestID)
        {
            _requestID = requestID;
        }

        public AuthorizationEvent(Exception errorException, uint requestID)
        {
            _requestID = requestID;
            ErrorException = errorException;
        }

        public AuthorizationEvent(STCCloudStatusCode statusCode, uint requestID)
        {
            StatusCode = statusCode;
            _requestID = requestID;
        }

        uint IRequestID<uint>.RequestID
        {
            get
            {
                return _requestID;
            }
        }

        public STCCloudStatusCode StatusCode
        {
            get
            {
                return _statusCode;
            }
            // Protected so that derived messages can set the status after parsing a result.
            protected set
            {
                _statusCode = value;
            }
        }

        public Exception ErrorException
        {
            get { return _errorException; }
            private set { _errorException = value; }
        }
    }
}
