// Stand-in for WIA.DeviceInfo: a device as listed, before it is connected.
namespace WIA
{
    public class DeviceInfo
    {
        internal DeviceInfo(string deviceID, string name)
        {
            DeviceID = deviceID;
            Properties = new Properties(new Property(Device.NameId, "Name", name));
        }

        public string DeviceID { get; private set; }

        /// <summary>
        /// Holds "Name" (7), the device's display name.
        /// </summary>
        public Properties Properties { get; private set; }

        /// <summary>
        /// Connects to the device. Each connection finds the feeder loaded with three sheets.
        /// </summary>
        public Device Connect()
        {
            return new Device(DeviceID, (string)Properties[Device.NameId].get_Value());
        }
    }
}
