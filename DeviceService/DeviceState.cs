/*
 * Lists device states with explicit integer codes, so casts from raw values depend on these exact
 * numbers.
 */
namespace DeviceService
{
    /// <summary>
    /// 设备状态
    /// </summary>
    public enum DeviceState
    {
        /// <summary>
        /// An unassigned DeviceState defaults to 0, which names no member here, so NONE must be set
        /// explicitly.
        /// </summary>
        ENUM_DEVICE_STATE_NONE = -1,

        ENUM_DEVICE_STATE_NORMAL = 0x01,//设备为正常运营状态
        ENUM_DEVICR_STATE_NO_CONNECT = 0x02,//设备端口被关闭，未连接

        ENUM_DEVICE_STATE_DFU = 0x03,
        ENUM_DEVICE_STATE_NOT_DFU = 0x04,

        ENUM_DEVICE_STATE_RECOVERY = 0x05,//设备为进入

        ENUM_DEVICE_STATE_NOT_RECOVERY = 0x06,

        ENUM_DEVICE_STATE_TRUST = 0x2C,
        ENUM_DEVICE_STATE_NOT_TRUST = 0x37,

        ENUM_DEVICE_STATE_RESTART_NOT_UNLOCK = 0x58,
    }
}
