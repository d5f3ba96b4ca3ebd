using System;

namespace Intel.STC.Api
{
    /// <summary>
    /// An API object known by the platform through its GUID.
    /// </summary>
    public interface ISTCGuidObject
    {
        Guid Id { get; }
    }
}
