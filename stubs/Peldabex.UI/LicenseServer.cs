// Stand-in for the maker's licence server, which cannot be reached: it refuses every registration.
namespace Peldabex.Util
{
    public static class LicenseServer
    {
        public static bool Verify(string email, string code)
        {
            return false;
        }
    }
}
