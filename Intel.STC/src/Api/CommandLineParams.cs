using System;

namespace Intel.STC.Api
{
    /// <summary>
    /// Reads the program's arguments. A program launched for a remote session (STCGadget.Launch)
    /// gets that session's id as a braced GUID among them.
    /// </summary>
    public class CommandLineParams
    {
        private Guid _sessionId = Guid.Empty;

        public CommandLineParams()
        {
            // The id may stand alone or inside an argument such as /session:{GUID}.
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                int start = arg.IndexOf('{');
                int end = (start < 0) ? -1 : arg.IndexOf('}', start);
                Guid id;
                if (end > start && Guid.TryParseExact(arg.Substring(start, end - start + 1), "B", out id))
                {
                    _sessionId = id;
                    break;
                }
            }
        }

        /// <summary>
        /// Guid.Empty when the program was not launched for a session.
        /// </summary>
        public Guid SessionId
        {
            get { return _sessionId; }
        }

        /// <summary>
        /// SERVER when launched for a session (it invites that session), else CLIENT.
        /// </summary>
        public static STCAppRole DetermineRole()
        {
            return (new CommandLineParams().SessionId != Guid.Empty) ? STCAppRole.SERVER : STCAppRole.CLIENT;
        }
    }
}
