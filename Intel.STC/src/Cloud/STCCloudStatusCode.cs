namespace Intel.STC.Cloud
{
    /// <summary>
    /// Outcome of a cloud request.
    /// </summary>
    public enum STCCloudStatusCode
    {
        StcStatusUnknown,
        StcProgressAuthorizationCompleted,
        StcErrorCloudAuthorizationFailed
    }
}
