/*
 * Says iTunes needs installing when the iTunes folder under My Music is missing.
 */
using TunesCare.Helper;

namespace TunesCare.ViewModels
{
    public class InstallComponentViewModel
    {
        public bool IsNeedInstall()
        {
            return !ItunesRepairHelper.GetInstance().IsItunesInstalled();
        }
    }
}
