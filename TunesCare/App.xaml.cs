using System.Windows;
using TunesCare.Manager;

namespace TunesCare
{
    public partial class App
    {
        // The device list subscribes to the engine here, so it hears every device from the first.
        private void App_Startup(object sender, StartupEventArgs e)
        {
            DeviceManager.GetInstance();
        }
    }
}
