/*
 * Event data pairing a DeviceState value with the device's DeviceInfo.
 */
using System;

namespace DeviceService
{
    //传递设备状态
    public class DeviceModeChangedArgs : EventArgs
    {
        public DeviceState State { get; set; }
        public DeviceInfo Info { get; set; }
    }
}
