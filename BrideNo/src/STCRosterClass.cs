#pragma warning disable CS1591

namespace BrideNo
{
    using System;
    
    
    /// <summary>
    /// Describes an SCA roster subscription object.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCRosterEvents))]
    [System.Runtime.InteropServices.Guid("2D30A045-D686-4D49-9D58-096D356D8007")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class STCRosterClass : ISTCRoster, STCRoster, _ISTCRosterEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Subscribe to roster notifications for a specific user.
        /// </summary>
        /// <param name="type">Type of contact.</param>
        /// <param name="contactID">The guid of the contact to track. When querying for Anchorman, this param is unused.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Subscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string contactID);
        
        /// <summary>
        /// Cancel roster notifications for a specific user.
        /// </summary>
        /// <param name="type">Type of contact.</param>
        /// <param name="contactID">The GUID of the contact being tracked. When subscribing to Anchorman, this param is unused.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Unsubscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string contactID);
        
        /// <summary>
        /// Retrieve safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::GetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies an interface to the object  </param>
        /// <param name="pdwSupportedOptions">The address of a variable that the method implementation sets to the set of safety options that the object supports for the interface that riid specifies.</param>
        /// <param name="pdwEnabledOptions">The address of a variable that the method implementation sets to the set of safety options that are currently enabled on the object for the interface that riid specifies.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Set safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::SetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies the interface for which safety options are to be set.  </param>
        /// <param name="dwOptionSetMask">The variable that contains a bit mask containing the safety options to set.</param>
        /// <param name="dwEnabledOptions">The variable that contains a bit mask indicating the state of the options specified in dwOptionSetMask.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);

        // Events
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCRosterEvents_ContactUpdateEventHandler ContactUpdate;
    }
}
#pragma warning restore CS1591
