using System;
using System.Linq;

namespace Intel.STC.Cloud
{
    /// <summary>
    /// Interface that defines a type field and a form of request ID. Can serve as a generic name for several distinct IDs, 
    /// for example, a class could implement this to make three distinct ID's: StudyID, SeriesID, ItemID.
    /// </summary>
    /// <typeparam name="_Key">Type of the request ID</typeparam>
    public interface IRequestID<_Key>
    {
        /// <summary>
        /// Read only property for getting the request ID for the store
        /// </summary>
        _Key RequestID { get; }
    }
}
