#pragma warning disable CS1591

namespace BrideNo
{
    using System;
    
    
    /// <summary>
    /// Describes an SCA Subscription.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCSubscriptionEvents))]
    [System.Runtime.InteropServices.Guid("3ECFF935-40C4-4DDF-97CC-05FC28DEF1C1")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class STCPublicationClass : ISTCPublication, STCPublication, _ISTCSubscriptionEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Sets the filter used for a subscription.
        /// </summary>
        /// <param name="filter">The XML-based filter to be set.</param>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void SetFilter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string filter);
        
        /// <summary>
        /// Create a SCA Subscription. This does not commit the node yet to its database-- the 'Database' and 'Store' callbacks are called when the create is complete.
        /// </summary>
        /// <param name="nodeID">The guid of the parent node which will contain the newly created node.</param>
        /// <param name="ns">The namespace of the subscription, if this is 0, the namespace is taken from the data (via a namespace clause)</param>
        /// <param name="data">The data of the subscription.</param>
        /// <param name="options">Options during node creation.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Create([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ns, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string data, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionOptions_t")] SubscriptionOptions_t options);
        
        /// <summary>
        /// Subscribe to SCA notifications. This does not commit the node yet to its database-- the 'Database' and 'Store' callbacks are called when the create is complete.
        /// </summary>
        /// <param name="nodeID">The nodeID to subscribe to. The guid comes from the ns parameter</param>
        /// <param name="ns">The namespace we are subscribing to, this is used if we're subscribing to a node which doesn't exist. If we are subscribing to a node which does not exist, pDoc must contain the proper namespace clause. </param>
        /// <param name="data">Extra data added in to the subscription</param>
        /// <param name="options">Extra options to pass during the subscription</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Subscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ns, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string data, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionOptions_t")] SubscriptionOptions_t options);
        
        /// <summary>
        /// UnSubscribe from SCA notifications. The actual unsubscribing will not occur until its committed to its database.
        /// </summary>
        /// <param name="nodeID">The nodeID to subscribe to. The guid comes from the ns parameter.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Unsubscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID);
        
        /// <summary>
        /// Delete an individual node. This does not commit the node yet to its database-- the 'Database' and 'Store' callbacks are called when the create is complete.
        /// </summary>
        /// <param name="nodeID">The nodeID to subscribe to. The guid comes from the ns parameter</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Delete([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID);
        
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
        public virtual extern event _ISTCSubscriptionEvents_SubscriptionUpdateEventHandler SubscriptionUpdate;
    }
}
#pragma warning restore CS1591
