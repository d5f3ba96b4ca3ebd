#pragma warning disable CS1591

namespace BrideNo
{
    using System;
    
    
    /// <summary>
    /// Describes an SCA service.
    /// <para>
    /// The SCA Service is a low-level object used to query basic SCA parameters, including statistics about the local SCA server configuration, and about other nodes using SCA. The SCA Service is also used to query other SCA subsystem services, including TCP Direct for setting local firewall configuration, NAT Direct for setting local NAT configuration, etc.
    /// </para>
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCServiceEvents))]
    [System.Runtime.InteropServices.Guid("1F8E0547-3976-4AAF-B459-6D663C643C9A")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class STCServiceClass : ISTCService, STCService, _ISTCServiceEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Set the state of the local user.
        /// <para>
        /// The UI for the local client must invoke this at startup. 
        /// </para><para>
        /// A data structure is set up by the peer client module. The architecture is asynchronous. When the UI invokes this method, the remote peers do not immediately receive this information. This operation occurs in the background. If any user leaves the subnet, that user expires. When a user expires, the users who receive the subnet information automatically removes the expired user from the list.
        /// </para></summary>
        /// <param name="state">A value from E<figure />CALocalUserState_t. Should never be L<figure />CAUS_UNKNOWN (undefined).</param>
        /// <param name="filterGuid">If 'FilterGuidType' is Application, you can specify an app GUID to ensure data distribution is filtered to interested users only. </param>
        /// <param name="guidType">The type of Filter Guid being specified. Can be:FGT_NOFILTER / FGT_USER / FGT_SUBNET / FGT_APPLICATION. </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        public virtual extern void SetLocalUserState([System.Runtime.InteropServices.InAttribute()] LocalUserState_t state, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filterGuid, [System.Runtime.InteropServices.InAttribute()] FilterGuidType_t guidType);
        
        /// <summary>
        /// Set an extended property on the local user.
        /// <para>
        /// The client must set these extended properties before calling <see cref="SetLocalUserState"/>. Setting the extended property after setting peer state does not have any effect.
        /// </para><para>
        /// SCA supports "extended properties" that can be added to the Local User. These properties are exchanged with other peers either directly connected or in an SCA session, exactly as is the user ID, or user name properties. At the time of writing this documentation, these properties were not indexable, or queryable. They are essentially opaque data, meaning unless the application understands them, or has another way to interpret the blob, the information can be ignored. Note that because the properties are propagated, the size of the properties is limited. Currently the size is limited to 256 bytes.
        /// </para>
        /// </summary>
        /// <param name="PropertyName">The name of the extended property to set. This can be an arbitrary name identifying the property.</param>
        /// <param name="propertyValue">Value of property can be either 1) a Safearray of bytes (Only 1-byte values supported) 2) a regular WideString Both C++ and Scripting clients always pass through as a Variant, the application is expected to understand it's a safearray or a WideString. If you're writing a .Net client, please see <see href="http://msdn.microsoft.com/en-us/library/07bh84zs.aspx"/>on how to marshal variant types from you're client.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern void SetLocalUserExtendedProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object propertyValue);
        
        /// <summary>
        /// Convert one SCA ID to another.
        /// </summary>
        /// <param name="sessionID">The EUID of a user. Clients may pass NULL to specify "local user".</param>
        /// <param name="type">Type of identifier</param>
        /// <param name="otherID">of type IDT. This is the converted identifier.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void ConvertSessionID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sessionID, [System.Runtime.InteropServices.InAttribute()] IdentifierType_t type, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string otherID);
        
        /// <summary>
        /// Get extended properties on the local user.
        /// </summary>
        /// <param name="PropertyName">The name of the property to get. This can be an arbitrary name identifying the property, and "*" to get all extended properties. Note that the values of all extended properties are automatically placed into the local user state XML, when the values change. See the LocalUserState_t structure for more info.</param>
        /// <returns> A Safearray type is returned which contains N numbers of Variant Arrays. If your client doesn't understand Safearray, please see: <see href="http://msdn.microsoft.com/en-us/library/e4bookzw.aspx"/> code samples on how to PInvokeArrays__a.Net client wrapper will convert and pass back as a SAFEARRAY(Variant). If calling from a .Net client, the default marshallers will handle this; please see: <see href="http://msdn.microsoft.com/en-us/library/07bh84zs.aspx"/> for more details.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetLocalUserExtendedProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName);
        
        /// <summary>
        /// Query the local user state
        /// <para>
        /// The client should call this method to retrieve information about the local subnet or application.
        /// </para>
        /// </summary>
        /// <returns>Retrieves the current user state.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern LocalUserState_t GetLocalUserState();
        
        /// <summary>
        /// Query the subsystems of SCA. Every subsystem of SCA has a unique identifier. It is also recommended, (although not enforced) that SCA subsystem vendors create descriptive XML meta-information for these subsystems which can be retrieved through this method, to aid with discovery of an associated subsystem.
        /// </summary>
        /// <returns>A string containing a list of the available subsystems, and their attributes; for example: Service:{7A37EE68-F0F6-11D3-A8F7-00500425E8A1}; NATTraversal:{A7D64EB5-E1BA-11D3-AE0E-00001B22F490}; TCPDirect:{BF44BFCE-E1BA-11D3-AE0E-00001B22F490}; FirewallDiscovery:{84C46791-E265-11D3-AE0E-00001B22F490}. Each subsystem is subsequently queryable by the "Subsystem Connectivity Interface".</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetSubsystemList();
        
        /// <summary>
        /// Query the state of an SCA subsystem.
        /// </summary>
        /// <param name="subsystemID">The GUID of subsystem to get against to from GetSubsystemList()</param>
        /// <param name="stateXML">The associated state of the subsystem, in the form of an XML document. [Note: does not have to be asynchronous--can return immediately].</param>
        /// <param name="params">The parameter can have two forms:<para>     1. A safearray of even number of variants (Bstr).</para><para>     2. A2D X: HY: D safearray of 2 X N variants. It means 'N' number number of parameters regardless of the form (1 or 2).</para></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        public virtual extern void QuerySubsystemState([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string subsystemID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string stateXML, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object @params);
        
        /// <summary>
        /// Check if a transport is enabled.
        /// </summary>
        /// <param name="transportsToTest">The transports to test.</param>
        /// <returns>Returns an OR'ed value of E<figure />ystemConnectivityFlags_t. Only connectivity modes that are enabled are reported. i.e. If the Multicast modes OR'ed with L<figure />CT_TCPDIRECT are passed as parameters to this method, and if TCPDIRECT is disabled, then the return value will only have the Multicast modes turned on.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(13)]
        public virtual extern uint IsTransportEnabled([System.Runtime.InteropServices.InAttribute()] uint transportsToTest);
        
        /// <summary>
        /// Check if a transport is visible.
        /// </summary>
        /// <param name="transportsToTest">The transports to test for visibility.</param>
        /// <returns>An OR'ed combination of E<figure />ystemConnectivityFlags_t. Likely to be one of CM_NONE / CM_LAN / CM_TCPDIRECT / CM_LDAP / CM_BLUETOOTH or an OR'ed value of them. Only connectivity modes that are enabled are tested for visibility.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(14)]
        public virtual extern uint IsTransportVisible([System.Runtime.InteropServices.InAttribute()] uint transportsToTest);
        
        /// <summary>
        /// Enable visibility of the given transport.
        /// </summary>
        /// <param name="transport">The transport to enable.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(15)]
        public virtual extern void EnableTransportVisibility([System.Runtime.InteropServices.InAttribute()] uint transport);
        
        /// <summary>
        /// Discover servers which are running over the Bluetooth Subnet.
        /// <para>
        /// Discover other servers that are running over the Bluetooth Subnet within proximity of the local machine. This is useful for mobile applications.
        /// </para>
        /// </summary>
        /// <param name="timeout">The time-out, in milliseconds, for a discovery.</param>
        /// <returns>true if the discovery succeeds; otherwise, false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern bool StartBlueToothDiscovery([System.Runtime.InteropServices.InAttribute()] int timeout);
        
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
        public virtual extern event _ISTCServiceEvents_StateChangedEventHandler StateChanged;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCServiceEvents_NotifyEventHandler Notify;
    }
}
#pragma warning restore CS1591
