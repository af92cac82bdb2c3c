// Stand-in for WIA.DeviceManager: lists the WIA devices, here one virtual scanner.
using System.Collections.Generic;

namespace WIA
{
    public class DeviceManager
    {
        public IEnumerable<DeviceInfo> DeviceInfos
        {
            get
            {
                return new DeviceInfo[] { new DeviceInfo("{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}\\0000", "Virtual Scanner") };
            }
        }
    }
}
