// Stand-in for WIA.CommonDialog and WIA.WiaDeviceType: choosing a device.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WIA
{
    public enum WiaDeviceType
    {
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3
    }

    public class CommonDialog
    {
        /// <summary>
        /// Returns the chosen device, connected. As in WIA, a single device is returned without
        /// asking unless AlwaysSelectDevice is set; the stand-in lists only its one scanner, so it
        /// never asks. With no device it returns null, or throws COMException 0x80210015 when
        /// CancelError is set.
        /// </summary>
        public Device ShowSelectDevice(WiaDeviceType DeviceType = WiaDeviceType.UnspecifiedDeviceType, bool AlwaysSelectDevice = false, bool CancelError = false)
        {
            List<DeviceInfo> devices = new List<DeviceInfo>(new DeviceManager().DeviceInfos);
            if (devices.Count == 0)
            {
                if (CancelError)
                {
                    throw new COMException("Exception from HRESULT: 0x80210015", unchecked((int)0x80210015));
                }
                return null;
            }
            return devices[0].Connect();
        }
    }
}
