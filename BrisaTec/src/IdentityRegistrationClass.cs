/*
 * Gives managed code a creatable class for the COM object: constructing it creates the COM object
 * from the class GUID, and each member is an extern stub whose call the runtime forwards to that
 * object. It implements IIdentityRegistration for the properties and requests, and
 * _IIdentityRegistrationEvents_Event so the four events can be subscribed with ordinary += and -=.
 * The events are fed by the source interface named in ComSourceInterfaces.
 */
namespace BrisaTec
{
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("BrisaTec._IIdentityRegistrationEvents\0\0")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute((global::System.Runtime.InteropServices.ClassInterfaceType.None))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate))]
    [global::System.Runtime.InteropServices.GuidAttribute("1AFDDDB4-0AB0-49E8-983C-19C4BE3A1C4C")]
    public class IdentityRegistrationClass : global::BrisaTec.IIdentityRegistration, global::BrisaTec.IdentityRegistration, global::BrisaTec._IIdentityRegistrationEvents_Event
    {
        /// <summary>
        /// Each member mirrors the interface member with the same DispId; the class adds no logic,
        /// so behaviour and validation come from the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern string ScreenName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [param: global::System.Runtime.InteropServices.InAttribute()] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern string DeviceName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [param: global::System.Runtime.InteropServices.InAttribute()] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void SetLocalAvatar([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string avatarPath);

        /// <summary>
        /// Only a getter is declared; SetLocalAvatar is the way to change the avatar.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern object LocalAvatar
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] get;
        }

        /// <summary>
        /// These methods return nothing; a failure reported by the COM object surfaces as an
        /// exception from the runtime, not as a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        public virtual extern void RequestServerShutdown([global::System.Runtime.InteropServices.InAttribute()] int timeInMilliseconds);

        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        public virtual extern void RequestServerUI([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("BrisaTec.Enum_UserInterface")] global::BrisaTec.Enum_UserInterface userInterfaceToShow);

        /// <summary>
        /// Subscribing and unsubscribing are extern calls handled by the runtime; each handler type
        /// matches the parameters of the corresponding callback in _IIdentityRegistrationEvents.
        /// </summary>
        [method: global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        public virtual extern event global::BrisaTec._IIdentityRegistrationEvents_ScreenNameChangedEventHandler ScreenNameChanged;
        [method: global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        public virtual extern event global::BrisaTec._IIdentityRegistrationEvents_DeviceNameChangedEventHandler DeviceNameChanged;
        [method: global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        public virtual extern event global::BrisaTec._IIdentityRegistrationEvents_AvatarChangedEventHandler AvatarChanged;
        /// <summary>
        /// Subscribers get an int of milliseconds, the same unit as RequestServerShutdown's
        /// argument.
        /// </summary>
        [method: global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        public virtual extern event global::BrisaTec._IIdentityRegistrationEvents_ShuttingDownEventHandler ShuttingDown;
    }
}
