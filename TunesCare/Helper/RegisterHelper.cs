using Peldabex.Util;

namespace TunesCare.Helper
{
    /// <summary>
    /// The program counts as registered only once the licence server has accepted an email and
    /// registration code.
    /// </summary>
    public class RegisterHelper
    {
        private static readonly RegisterHelper instance = new RegisterHelper();

        private bool registered;

        public static RegisterHelper Instance()
        {
            return instance;
        }

        public bool IsRegsitered()
        {
            return registered;
        }

        public bool Register(string email, string code)
        {
            registered = LicenseServer.Verify(email, code);
            return registered;
        }
    }
}
