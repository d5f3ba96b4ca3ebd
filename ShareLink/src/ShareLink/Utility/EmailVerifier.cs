using System.Text.RegularExpressions;

namespace ShareLink.Utility
{
    public static class EmailVerifier
    {
        /// <summary>
        /// One @, no spaces, and a domain with a dot and a non-empty last part: a@b.com passes,
        /// a@b, a@b. and a b@c.com do not.
        /// </summary>
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

        public static bool IsValidEmail(string email)
        {
            return email != null && EmailPattern.IsMatch(email);
        }
    }
}
