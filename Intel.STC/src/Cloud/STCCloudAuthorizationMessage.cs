/*
 * Builds an authorization event from either an exception or the authorizer's result XML. The XML
 * constructor reads attributes of a root element named authorization: the result attribute decides
 * the status code, and the optional accessTokenExpiryTime attribute sets the expiry. Any other
 * root element, or a null document, leaves the status at unknown.
 */
using System;


using System.Xml;
using Intel.STC.Api;

namespace Intel.STC.Cloud
{
    public class STCCloudAuthorizationMessage : AuthorizationEvent
    {

        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, when the result has no expiry
        /// attribute.
        /// </summary>
        private DateTime _accessTokenExpiry;

        public STCCloudAuthorizationMessage(Exception errorException, uint authJobID) : base (errorException, authJobID)
        {
        }

        public STCCloudAuthorizationMessage(XmlDocument authorizationResult, uint authJobID) : base (authJobID)
        {
            if (authorizationResult != null)
            {
                XmlElement root = authorizationResult.DocumentElement;

                if (root.LocalName == "authorization")
                {
                    var userRegistered = false;
                    var usrRegStr = root.GetAttribute("isRegistered");
                    if (!String.IsNullOrEmpty(usrRegStr))
                    {
                        userRegistered = usrRegStr.Equals("true", StringComparison.InvariantCultureIgnoreCase);
                    }

                    var authResultStr = root.GetAttribute("result");
                    if (!String.IsNullOrEmpty(authResultStr))
                    {
                        string section;
                        int stcErr;

                        // Only the numeric error code from the split is used: zero means the
                        // authorization completed, and any other value means it failed. Without a
                        // result attribute the status stays unknown.
                        STCErrorParser.splitError(authResultStr, out section,
                                                 out stcErr);
                        if (stcErr == 0)
                        {
                            StatusCode = STCCloudStatusCode.StcProgressAuthorizationCompleted;
                        }
                        else
                        {
                            StatusCode = STCCloudStatusCode.StcErrorCloudAuthorizationFailed;
                        }
                    }

                    /* DateTime accessTokenExpiry
                        * Optional 
                        */
                    var accessTokenExpiryTime = root.GetAttribute("accessTokenExpiryTime");
                    if (!String.IsNullOrEmpty(accessTokenExpiryTime))
                    {
                        
                        try
                        {
                            // Parsed with the current culture's rules. An unreadable value falls
                            // back to the current UTC time, so the token reads as expiring now.
                            AccessTokenExpiry = DateTime.Parse(accessTokenExpiryTime);
                        }
                        catch(Exception)
                        {
                            AccessTokenExpiry = DateTime.UtcNow;
                        }
                    }
                }
            }
        }

        public DateTime AccessTokenExpiry
        {
            get
            {
                return _accessTokenExpiry;

            }
            private set
            {
                _accessTokenExpiry = value;
            }
        }
    }
}
