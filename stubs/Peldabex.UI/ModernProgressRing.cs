// Stand-in for the maker's busy ring control: a ProgressBar that runs while IsActive is set.
using System.Windows.Controls;

namespace Peldabex.UI.Windows.Controls
{
    public class ModernProgressRing : ProgressBar
    {
        public bool IsActive
        {
            get { return IsIndeterminate; }
            set { IsIndeterminate = value; }
        }
    }
}
