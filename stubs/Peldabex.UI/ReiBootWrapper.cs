// Stand-in for the device engine that watches iPhones on USB. No device is attached to it, so only
// a call to ChangeDeviceMode raises its event.
using DeviceService;

namespace ReiBootWrapper
{
    public class ReiBootWrapper
    {
        private static readonly ReiBootWrapper instance = new ReiBootWrapper();

        public event DeviceModeChangeEventHandle DeviceModeChangeEvent;

        public static ReiBootWrapper GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Reports a device as plugged, unplugged or changed.
        /// </summary>
        public void ChangeDeviceMode(DeviceState state, DeviceInfo info)
        {
            DeviceModeChangeEvent?.Invoke(this, new DeviceModeChangedArgs { State = state, Info = info });
        }
    }
}
