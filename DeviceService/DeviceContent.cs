namespace DeviceService
{
    /// <summary>
    /// 设备实体类
    /// </summary>
    public class DeviceContent
    {
        /// <summary>
        /// Both DeviceHandle and State read 0 until assigned, and 0 is not a named DeviceState.
        /// </summary>
        public int DeviceHandle { get; set; }       //设备锁连接的USB的标识
        public DeviceInfo Info { get; set; }        //设备信息
        public DeviceState State { get; set; }      //设备状态
    }
}
