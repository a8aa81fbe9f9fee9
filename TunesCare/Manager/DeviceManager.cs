/*
 * Tracks the devices the engine reports. The singleton subscribes to the engine's mode-change
 * event when it is first created, and each event updates DeviceList.
 */
using System.Collections.Generic;
using DeviceService;

namespace TunesCare.Manager
{
    /// <summary>
    /// Keeps every device the engine has reported, one entry per serial number, with its last state.
    /// </summary>
    public class DeviceManager
    {
        private static readonly DeviceManager instance = new DeviceManager();

        public List<DeviceContent> DeviceList { get; } = new List<DeviceContent>();

        private DeviceManager()
        {
            // Because the constructor subscribes, nothing is recorded until GetInstance has been
            // called once.
            ReiBootWrapper.ReiBootWrapper.GetInstance().DeviceModeChangeEvent += DeviceModeChanged;
        }

        public static DeviceManager GetInstance()
        {
            return instance;
        }

        private void DeviceModeChanged(object sender, DeviceModeChangedArgs args)
        {
            // Matching on serial number means a repeat report updates the existing entry. An
            // unplugged device keeps its entry, holding the newest state.
            var device = DeviceList.Find(d => d.Info.SerialNumber == args.Info.SerialNumber);
            if (device == null)
            {
                device = new DeviceContent();
                DeviceList.Add(device);
            }

            device.State = args.State;
            device.Info = args.Info;
        }
    }
}
