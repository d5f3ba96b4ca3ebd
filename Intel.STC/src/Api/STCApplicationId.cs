using System;

namespace Intel.STC.Api
{
    /// <summary>
    /// Identifies an application to the platform: its GUID, and the client id and secret it
    /// was issued for the cloud.
    /// </summary>
    public class STCApplicationId
    {
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly Guid _applicationGuid;

        public STCApplicationId(string clientId, string clientSecret, Guid applicationGuid)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
            _applicationGuid = applicationGuid;
        }

        public Guid ApplicationGuid
        {
            get { return _applicationGuid; }
        }
    }
}
