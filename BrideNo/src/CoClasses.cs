/*
 * Declares the COM types that back new for BrideNo objects: interfaces whose CoClass attribute
 * maps construction onto a class, and ComImport classes whose extern members the runtime forwards
 * to the COM object. Each coclass interface inherits its default interface, and most also inherit
 * an _Event interface, so one reference exposes both calls and events. STCRegistrarClass and
 * STCCloudAuthorizerClass name their source interface in ComSourceInterfaces, a list of interface
 * names separated by \0 and ended by \0\0, and both implement IObjectSafety. Four more classes
 * declare extern events. No member here has a managed body.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BrideNo
{
    /// <summary>
    /// Coclass interfaces: "new X()" creates the XClass object. Each shares the GUID of its default
    /// interface.
    /// </summary>
    [ComImport()]
    [Guid("9DB7A928-725D-4B29-929E-EE1A9AF5DB48")]
    [CoClass(typeof(STCSessionsClass))]
    public interface STCSessions : ISTCSessions, _ISTCDiscoveryEvents_Event
    {
    }

    /// <summary>
    /// Joins ISTCStream with _ISTCStreamEvents_Event, so one variable can both call the stream and
    /// subscribe to its events.
    /// </summary>
    [ComImport()]
    [Guid("E23CF9CB-C83A-44CA-B8EC-AFFF0BC0DA6B")]
    [CoClass(typeof(STCStreamClass))]
    public interface STCStream : ISTCStream, _ISTCStreamEvents_Event
    {
    }

    // New GUID, the same as ISTCStreamQoS's (no file gives one).
    [ComImport()]
    [Guid("0106AB6C-5452-477F-BCB7-D118179FC49C")]
    [CoClass(typeof(STCStreamQoSClass))]
    public interface STCStreamQoS : ISTCStreamQoS, _ISTCStreamQoSEvents_Event
    {
    }

    /// <summary>
    /// IServiceMonitor members and the events of _IServiceMonitorEvents_Event come together through
    /// this single type.
    /// </summary>
    [ComImport()]
    [Guid("8016A3E6-D9C5-4A60-BEFC-08CC653CCC9F")]
    [CoClass(typeof(ServiceMonitorClass))]
    public interface ServiceMonitor : IServiceMonitor, _IServiceMonitorEvents_Event
    {
    }

    /// <summary>
    /// No event interface is inherited here, so a ServiceEntity reference offers only the
    /// IServiceEntity members.
    /// </summary>
    [ComImport()]
    [Guid("50CD8D5F-804C-4ECB-8524-569BA3CDAAA0")]
    [CoClass(typeof(ServiceEntityClass))]
    public interface ServiceEntity : IServiceEntity
    {
    }

    /// <summary>
    /// Pairs ISTCWiFiDirectInterop with its event interface, whose provider advises one sink for
    /// each added handler.
    /// </summary>
    [ComImport()]
    [Guid("48BED1DC-7F1A-4B76-A553-6E274542AD40")]
    [CoClass(typeof(STCWiFiDirectInteropClass))]
    public interface STCWiFiDirectInterop : ISTCWiFiDirectInterop, _ISTCWiFiDirectInteropEvents_Event
    {
    }

    [ComImport()]
    [Guid("E1B0B42A-4656-4EAC-9F6C-21069BDC1078")]
    [CoClass(typeof(STCInviteAssistantClass))]
    public interface STCInviteAssistant : ISTCInviteAssistant, _ISTCInviteAssistEvents_Event
    {
    }

    // New GUID, the same as ISTCInvite's (no file gives one).
    [ComImport()]
    [Guid("BD14FA41-48F3-4EA6-B41B-762CDDCCEC88")]
    [CoClass(typeof(STCInviteClass))]
    public interface STCInvite : ISTCInvite, _ISTCInviteEvents_Event
    {
    }

    // New GUID, the same as ISTCInvite2's (no file gives one).
    [ComImport()]
    [Guid("1D5E5B73-4AD2-49B5-A111-96FEF34734FC")]
    [CoClass(typeof(STCInvite2Class))]
    public interface STCInvite2 : ISTCInvite2, _ISTCInvite2Events_Event
    {
    }

    // New GUID, the same as ISTCPublication's (no file gives one).
    [ComImport()]
    [Guid("0A682541-2B6D-464B-8DF8-35821DE63C31")]
    [CoClass(typeof(STCPublicationClass))]
    public interface STCPublication : ISTCPublication, _ISTCSubscriptionEvents_Event
    {
    }

    [ComImport()]
    [Guid("C2589B6E-55D2-473E-9470-B99ED913ABD1")]
    [CoClass(typeof(STCRosterClass))]
    public interface STCRoster : ISTCRoster, _ISTCRosterEvents_Event
    {
    }

    [ComImport()]
    [Guid("616E1D87-75DA-418C-B4CF-462988391639")]
    [CoClass(typeof(STCServiceClass))]
    public interface STCService : ISTCService, _ISTCServiceEvents_Event
    {
    }

    [ComImport()]
    [Guid("041F25CB-0464-4CBB-B584-2EF6F8D0BFFD")]
    [CoClass(typeof(STCAgentClass))]
    public interface STCAgent : ISTCAgent, _ISTCAgentEvents_Event
    {
    }

    // New GUID, the same as ISTCCloudSignaling's (no file gives one).
    [ComImport()]
    [Guid("1B87391F-A3EB-4933-8EBC-9396AAB29F8A")]
    [CoClass(typeof(STCCloudSignalingClass))]
    public interface STCCloudSignaling : ISTCCloudSignaling, _ISTCCloudSignalingEvents_Event
    {
    }

    /// <summary>
    /// Like ServiceEntity, this type has no event interface, so only the ISTCDebugDump members are
    /// reachable through it.
    /// </summary>
    [ComImport()]
    [Guid("7A8BA51A-F846-4683-B59F-F1275629015C")]
    [CoClass(typeof(STCDebugDumpClass))]
    public interface STCDebugDump : ISTCDebugDump
    {
    }

    // New GUID, the same as ISTCGadget's (no file gives one).
    [ComImport()]
    [Guid("A6ED705D-149B-4F12-B448-965F8B7F23F4")]
    [CoClass(typeof(STCGadgetClass))]
    public interface STCGadget : ISTCGadget, _ISTCGadgetEvents_Event
    {
    }

    /// <summary>
    /// STCGadget2 takes _ISTCGadget2Events_Event, which is a separate event interface from the one
    /// STCGadget uses.
    /// </summary>
    [ComImport()]
    [Guid("40ABB812-AC26-4A05-B828-22FD2C89ECDF")]
    [CoClass(typeof(STCGadget2Class))]
    public interface STCGadget2 : ISTCGadget2, _ISTCGadget2Events_Event
    {
    }

    // New GUID, the same as IAdvertisementRecord's (no file gives one).
    [ComImport()]
    [Guid("48B2953E-B267-4A4B-9EA6-92A2BC3ABFCB")]
    [CoClass(typeof(AdvertisementRecordClass))]
    public interface AdvertisementRecord : IAdvertisementRecord
    {
    }

    // New GUID, the same as ISTCRegistrar's (no file gives one).
    [ComImport()]
    [Guid("0195CC34-88B8-4A03-8294-9012890596B9")]
    [CoClass(typeof(STCRegistrarClass))]
    public interface STCRegistrar : ISTCRegistrar, _ISTCRegistrarEvents_Event
    {
    }

    // New GUID, the same as ISTCCloudAuthorizer's (no file gives one).
    [ComImport()]
    [Guid("20F92532-ED98-4B48-8A27-580D99876FC6")]
    [CoClass(typeof(STCCloudAuthorizerClass))]
    public interface STCCloudAuthorizer : ISTCCloudAuthorizer, _ISTCCloudAuthorizerEvents_Event
    {
    }

    // New GUID: no file in the tree gives this class's CLSID.
    [ComImport()]
    [Guid("BD7ADB88-02DD-4B45-BB12-236E990FFB71")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("BrideNo._ISTCRegistrarEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class STCRegistrarClass : ISTCRegistrar, STCRegistrar, _ISTCRegistrarEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Late-bound callers use dispatch ID 1. Both strings go to the COM object as BSTRs, and
        /// the BSTR result comes back as a string.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRemoteManifestByDevice([In, MarshalAs(UnmanagedType.BStr)] string deviceGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid);
        /// <summary>
        /// Same shape as GetRemoteManifestByDevice, but keyed by a session GUID string and given
        /// dispatch ID 2.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRemoteManifestBySession([In, MarshalAs(UnmanagedType.BStr)] string sessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid);
        /// <summary>
        /// Reports the supported and the currently enabled IObjectSafety option bits for interface
        /// riid.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        /// <summary>
        /// Only the bits selected by dwOptionSetMask change, and their new values come from
        /// dwEnabledOptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);

        /// <summary>
        /// The add and remove accessors are extern, so the runtime, not managed code in this class,
        /// handles subscribing to ManifestReceived.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCRegistrarEvents_ManifestReceivedEventHandler ManifestReceived;
    }

    // New GUID: no file in the tree gives this class's CLSID.
    [ComImport()]
    [Guid("019BF1C2-1F29-4A26-BAFD-5506B820B6B9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("BrideNo._ISTCCloudAuthorizerEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class STCCloudAuthorizerClass : ISTCCloudAuthorizer, STCCloudAuthorizer, _ISTCCloudAuthorizerEvents_Event, IObjectSafety
    {
        /// <summary>
        /// propertyValue is marshaled as a VARIANT, so any value a VARIANT can hold may be passed.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetExtendedAppProperty([In, MarshalAs(UnmanagedType.BStr)] string propertyName, [In, MarshalAs(UnmanagedType.Struct)] object propertyValue);
        /// <summary>
        /// parameters also travels as a VARIANT. authJobID receives the unsigned value the COM
        /// object returns for this call.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CheckCloudAuthorization([In, MarshalAs(UnmanagedType.Struct)] object parameters, out uint authJobID);
        /// <summary>
        /// Same IObjectSafety query as on STCRegistrarClass, answered by this object for interface
        /// riid.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        /// <summary>
        /// Sets only the masked option bits for interface riid.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);

        /// <summary>
        /// The three events declared here have the same names as those
        /// _ISTCCloudAuthorizerEvents_EventProvider implements, and each has runtime-supplied
        /// accessors.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler CloudURLUpdate;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler AuthorizationUpdate;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler RegistrationStatusChanged;
    }

    public partial class STCCloudSignalingClass
    {
        /// <summary>
        /// The single cloud-signaling event. Its accessors are extern, like every other member in
        /// these classes.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCCloudSignalingEvents_IncomingSignalEventEventHandler IncomingSignalEvent;
    }

    public partial class STCGadgetClass
    {
        /// <summary>
        /// The four gadget events match by name the four that _ISTCGadgetEvents_EventProvider
        /// implements, and each gets extern accessors.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCGadgetEvents_HandleInvitationRequestEventHandler HandleInvitationRequest;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCGadgetEvents_InviteCompleteEventHandler InviteComplete;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCGadgetEvents_InviteStatusChangeEventHandler InviteStatusChange;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCGadgetEvents_CloudAuthorizationStatusEventEventHandler CloudAuthorizationStatusEvent;
    }

    public partial class STCGadget2Class
    {
        /// <summary>
        /// STCGadget2Class declares three events, the same three that
        /// _ISTCGadget2Events_EventProvider exposes.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCGadget2Events_HandleInvitationRequestEventHandler HandleInvitationRequest;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCGadget2Events_InviteStatusUpdateEventHandler InviteStatusUpdate;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCGadget2Events_InviteCompleteEventHandler InviteComplete;
    }

    public partial class STCInvite2Class
    {
        /// <summary>
        /// STCInvite2Class gets the three events of its event interface, with runtime-supplied
        /// accessors.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInvite2Events_InviteRenegotiateRequestedEventHandler InviteRenegotiateRequested;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInvite2Events_InviteStatusUpdateEventHandler InviteStatusUpdate;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInvite2Events_InviteCompleteEventHandler InviteComplete;
    }
}
