/*
 * Splits a colon-separated result code into a section (first field) and an error number (third
 * field), where "Success" maps to 0.
 */
using System;

namespace Intel.STC.Cloud
{
    ///<summary>
    ///Static class that provides helper methods for parsing result codes.
    ///</summary>
	internal static class STCErrorParser
	{
		public static void splitError(string resultCode, out string section, out int errorNum)
		{
            section = "";
            // Fewer than three fields leaves section empty and errorNum at -1.
            errorNum = -1;
            string[] resultCodeSplit = resultCode.Trim().Split(new char[] { ':' });
            if (3 > resultCodeSplit.Length)
                return;
            else
                section = resultCodeSplit[0];

            // A trailing '>' is dropped, so "AUTH:x:42>" gives section "AUTH" and errorNum 42.
            string errorString = resultCodeSplit[2].EndsWith(">") ? resultCodeSplit[2].Substring(0, resultCodeSplit[2].Length - 1) : resultCodeSplit[2];
            if (errorString.Equals("Success", StringComparison.InvariantCultureIgnoreCase))
                errorNum = 0;
            else
            {
                // A non-numeric third field leaves errorNum at -1.
                try
                {
                    errorNum = Int32.Parse(errorString);
                }
                catch (FormatException)
                {

                }
            }
		}
	}
}
