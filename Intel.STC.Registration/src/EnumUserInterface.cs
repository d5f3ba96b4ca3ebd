namespace Intel.STC.Registration
{
	/// <summary>
	/// Different user interfaces to request from Intel(R) STC Server.  Typically used to cause the Intel(R) STC server to open
	/// the Intel(R) STC identity registration user interface on the remote machine.
	/// </summary>
	public enum EnumUserInterface
	{
		/// <summary>
		/// Ask Intel(R) STC to show the profile edit window, where the user can change their screen name
		/// or re-set their local avatar.
		/// </summary>
		EditProfile = 0,

		/// <summary>
		/// Ask Intel(R) STC to show the initial application registration user interface.  This UI is normally
		/// displayed automatically the first time an Intel(R) STC-based applicaiton is launched.
		/// </summary>
		RegisterIdentity = 1,
	};
} // End of Intel.STC.Registration.
