namespace BrisaTec
{
    /// <summary>
    /// Creatable coclass; the double-null-terminated name in ComSourceInterfaces marks the one
    /// event interface whose events surface as .NET events.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("BrisaTec._IIdentityRegistrationEvents\0\0")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute((global::System.Runtime.InteropServices.ClassInterfaceType.None))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate))]
    [global::System.Runtime.InteropServices.GuidAttribute("1AFDDDB4-0AB0-49E8-983C-19C4BE3A1C4C")]
    public class IdentityRegistrationClass : global::BrisaTec.IIdentityRegistration, global::BrisaTec.IdentityRegistration, global::BrisaTec._IIdentityRegistrationEvents_Event
    {
        /// <summary>
        /// Every member here is extern and dispatched to the COM object, so DispIds must match
        /// IIdentityRegistration exactly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void SetLocalAvatar([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string avatarPath);

        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        public virtual extern void RequestServerShutdown([global::System.Runtime.InteropServices.InAttribute()] int timeInMilliseconds);

        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        public virtual extern void RequestServerUI([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.ComAliasNameAttribute("BrisaTec.Enum_UserInterface")] global::BrisaTec.Enum_UserInterface userInterfaceToShow);
    }
}
