/*
 * Callback signature for reporting a device's state change with its details.
 */
namespace DeviceService
{
    public delegate void DeviceModeChangeEventHandle(object sender, DeviceModeChangedArgs args);
}
