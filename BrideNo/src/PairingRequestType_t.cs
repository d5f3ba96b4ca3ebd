/*
 * Lists seventeen pairing request types numbered 0 to 16 in declaration order, so ExtendedType is
 * 0 and the default.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region PairingRequestType_t
    /// <summary>
    ///  Enum PairingRequestType_t
    /// </summary>
    public enum PairingRequestType_t
    {

        ExtendedType,


        JustWorks,


        Pushbutton,


        VisualPairing,


        NumericCompare,


        PINCodeEntry,


        PasswordEntry,


        PasswordEntryHash,


        NFCBump,


        /// <summary>
        /// BarCode is 9 and QRCode 10, and DNARecognition at the end is 16; a member added anywhere
        /// but the end shifts these values.
        /// </summary>
        BarCode,


        QRCode,


        VoiceRecognition,


        FingerprintScan,


        FacialRecognition,


        SignatureRecognition,


        RetinalScan,


        DNARecognition
    }
    #endregion
}
