/*
 * Describes the COM object's dual interface: two string properties, setting and reading an avatar,
 * and two requests aimed at the server. The runtime forwards each call to the COM object,
 * converting strings to and from BSTRs and the avatar from a VARIANT; IdentityRegistrationClass
 * implements it.
 */
namespace BrisaTec
{
    /// <summary>
    /// Because the interface is imported and dual, early-bound calls use vtable slots in
    /// declaration order, so members here must not be reordered, added or removed; late-bound
    /// callers go by the DispIds instead.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("BE2A1342-BE97-4222-99A4-80DF75F835E9")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual))]
    public interface IIdentityRegistration
    {
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        string ScreenName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [param: global::System.Runtime.InteropServices.InAttribute()] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string DeviceName
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [param: global::System.Runtime.InteropServices.InAttribute()] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// The avatar is changed by passing a path to this method rather than through a setter,
        /// since LocalAvatar exposes only a getter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        void SetLocalAvatar([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string avatarPath);

        /// <summary>
        /// Returned as a VARIANT and unwrapped to object, so its runtime type depends on what the
        /// COM object puts in it; check it before casting.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        object LocalAvatar
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] get;
        }

        /// <summary>
        /// DispIds jump from 4 to 100 here, and late-bound callers depend on these exact numbers.
        /// The delay goes across as a raw int with no range check on this side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        void RequestServerShutdown([global::System.Runtime.InteropServices.InAttribute()] int timeInMilliseconds);

        /// <summary>
        /// The enum is sent as its int value, for example Enum_UserInterface_RegisterIdentity as 1;
        /// ComAliasName records its type-library name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        void RequestServerUI([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("BrisaTec.Enum_UserInterface")] global::BrisaTec.Enum_UserInterface userInterfaceToShow);
    }
}
