/*
 * Holds the descriptive details of one device as a plain data object, carried by DeviceContent and
 * DeviceModeChangedArgs through their Info property. It has seventeen string properties and one
 * integer identifier, each a read-write property over its own private field. No setter checks or
 * converts its value, so unset strings stay null and UniqueDeviceID stays 0 until assigned.
 */
using System.Windows;

namespace DeviceService
{
    //设备基本信息
    public class DeviceInfo
    {
        private string deviceName;
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }
        private string deviceClass;
        public string DeviceClass
        {
            get { return deviceClass; }
            set { deviceClass = value; }
        }
        private string productType;
        public string ProductType
        {
            get { return productType; }
            set { productType = value; }
        }
        /// <summary>
        /// Kept as text rather than a parsed version type, so any string is accepted and no
        /// ordering rule applies on assignment.
        /// </summary>
        private string productVersion;
        public string ProductVersion
        {
            get { return productVersion; }
            set { productVersion = value; }
        }
        /// <summary>
        /// Stored exactly as given with no trimming or case change, so matching two devices by
        /// serial relies on the producer writing the same text.
        /// </summary>
        private string serialNumber;
        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }
        /// <summary>
        /// The only numeric field; being a value type it cannot be null, so 0 cannot be told apart
        /// from an identifier that was never set.
        /// </summary>
        private int uniqueDeviceID;
        public int UniqueDeviceID
        {
            get { return uniqueDeviceID; }
            set { uniqueDeviceID = value; }
        }
        private string modelNumber;
        public string ModelNumber
        {
            get { return modelNumber; }
            set { modelNumber = value; }
        }
        private string buildVersion;
        public string BuildVersion
        {
            get { return buildVersion; }
            set { buildVersion = value; }
        }
        private string hardwareModel;
        public string HardwareModel
        {
            get { return hardwareModel; }
            set { hardwareModel = value; }
        }
        /// <summary>
        /// Colours are held as raw text, not a parsed colour value, so their format is whatever the
        /// producer writes.
        /// </summary>
        private string borderColor;
        public string BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }
        private string deviceColor;
        public string DeviceColor
        {
            get { return deviceColor; }
            set { deviceColor = value; }
        }
        private string regionInfo;
        public string RegionInfo
        {
            get { return regionInfo; }
            set { regionInfo = value; }
        }
        private string cpuArchitecture;
        public string CPUArchitecture
        {
            get { return cpuArchitecture; }
            set { cpuArchitecture = value; }
        }
        /// <summary>
        /// Addresses are raw strings with no format check when assigned.
        /// </summary>
        private string wifiAddress;
        public string WiFiAddress
        {
            get { return wifiAddress; }
            set { wifiAddress = value; }
        }
        private string bluetoothAddress;
        public string BluetoothAddress
        {
            get { return bluetoothAddress; }
            set { bluetoothAddress = value; }
        }
        private string firmwareVersion;
        public string FirmwareVersion
        {
            get { return firmwareVersion; }
            set { firmwareVersion = value; }
        }
        /// <summary>
        /// A free string that is separate from the DeviceState enum; the two are set independently.
        /// </summary>
        private string activationState;
        public string ActivationState
        {
            get { return activationState; }
            set { activationState = value; }
        }
        private string basebandVersion;
        public string BasebandVersion
        {
            get { return basebandVersion; }
            set { basebandVersion = value; }
        }
    }
}
