/*
 * Wraps a WIA scanner. It holds the chosen device and its scan options, lets the user pick a
 * device with the WIA dialog, connects by the stored device ID and checks for a document feeder.
 * Options are copied from and to application Settings by readConfiguration and writeConfiguration,
 * so the usual order is read, change them through the setters or selectScanner, then write. It
 * also supplies helpers for the output: a date-named folder, the next page number for files
 * carrying fileName, the WIA format ID for an image format name and readable text for common WIA
 * error codes.
 */
using System;
using WIA;
using System.IO;
using ObtaLor.Properties;
using com.quasato.util;

namespace com.quasato.wia
{
    public class Scanner
    {
        /// <summary>
        /// Identifier that connect() compares with each DeviceInfo.DeviceID. It is set by
        /// selectScanner, readConfiguration or setDeviceID.
        /// </summary>
        private string deviceID;
        private string deviceName;
        //Source setting
        private bool useAdf;
        private int resolution;
        private string imageFormat;
        /// <summary>
        /// Filled by readConfiguration, but writeConfiguration does not copy it back, and no getter
        /// or setter exposes it.
        /// </summary>
        private int pageSize;
        private string filepath;
        private bool duplex;
        /// <summary>
        /// Base name that findLastFile searches for inside file names. The constructor sets it to
        /// Scanned and nothing in this class changes it.
        /// </summary>
        private string fileName;
        private string folderName;
        private int wiaIntent = 0;
        /// <summary>
        /// Read from Settings once, when the Scanner is created, so later changes to that setting
        /// do not reach this instance.
        /// </summary>
        private readonly string prefix = Settings.Default.prefix;

        /// <summary>
        /// Defaults apply until readConfiguration runs: no feeder, single-sided, resolution 200 and
        /// JPEG. folderName is built from today's date without zero padding, so March gives 3
        /// rather than 03.
        /// </summary>
        public Scanner()
        {
            deviceID = "";
            deviceName = "";
            useAdf = false;
            duplex = false;
            wiaIntent = 0;
            resolution = 200;
            imageFormat = "JPEG";
            pageSize = 0;
            filepath = "";
            fileName = "Scanned";
            folderName = "\\" + System.DateTime.Now.Year.ToString() + "-" +
                         System.DateTime.Now.Month     .ToString() + "-" +
                         System.DateTime.Now.Day.ToString();
        }

        //Set and get methods for DeviceID
        public void setDeviceID(string deviceID)
        {
            this.deviceID = deviceID;
        }

        public void setDeviceName(string deviceName)
        {
            this.deviceName = deviceName;
        }

        public void setUseAdf(bool useAdf)
        {
            this.useAdf = useAdf;
        }

        public void setDuplex(bool duplex)
        {
            this.duplex = duplex;
        }

        public void setWiaIntent(int wiaIntent)
        {
            this.wiaIntent = wiaIntent;
        }

        public void setResolution(int resolution)
        {
            this.resolution = resolution;
        }

        public void setImageFormat(string imageFormat)
        {
            this.imageFormat = imageFormat;
        }

        public void setFilepath(string filepath)
        {
            this.filepath = filepath;
        }

        public string getDeviceID()
        {
            return deviceID;
        }

        public string getDeviceName()
        {
            return deviceName;
        }

        public bool getUseAdf()
        {
            return useAdf;
        }

        public int getWiaIntent()
        {
            return wiaIntent;
        }

        public int getResolution()
        {
            return resolution;
        }

        public string getImageFormat()
        {
            return imageFormat;
        }
        public string getFilepath()
        {
            return filepath;
        }
        public string getFileName()
        {
            return fileName;
        }

        /*
         * Nos conectamos con el driver, y buscamos el equipo con el deviceID
         */
        public Device connect()
        {
            // Walks every device WIA reports and connects to each one whose ID equals deviceID; if
            // several match, the last connection is kept. It returns null when none matches. On an
            // exception it logs the error and returns whatever was connected before the failure.
            Device device = null;
            DeviceManager manager = new DeviceManager();
            try {
                foreach (DeviceInfo info in manager.DeviceInfos)
                {
                    if (info.DeviceID == this.deviceID)
                    {
                        WIA.Properties properties = info.Properties; 
                        device = info.Connect();
                    }
                }
                return device;
            }catch(Exception ex){
                Logger.Instance.error(ex.Message, ex);
                return device;
            }
        }

        /*
         * El usuario elige el escáner con el diálogo de WIA
         */
        public bool selectScanner()
        {
            // WIA asks only when there is more than one scanner. Cancelling, or having none,
            // returns null and leaves the current device unchanged.
            Device device = new CommonDialog().ShowSelectDevice(WiaDeviceType.ScannerDeviceType, false, false);
            if (device == null)
            {
                return false;
            }
            this.deviceID = device.DeviceID;
            // The display name comes from the device's Name property. It is stored next to the ID
            // so that writeConfiguration can save both.
            this.deviceName = (string)device.Properties["Name"].get_Value();
            return true;
        }

        private void deleteFile(string filename)
        {
            // Checks existence first, so a file that is already gone is ignored without an error.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }

        /// <summary>
        /// Maps a format name, in any letter case, to the WIA format ID string. Names not listed,
        /// such as "jpg", fall to the default, which is the same ID as JPEG.
        /// </summary>
        private string wiaFormat(string wiaFormat)
        {
            switch (wiaFormat.ToUpper())
            {
                case "BMP":
                    return "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
                case "GIF":
                    return "{B96B3CB0-0728-11D3-9D7B-0000F81EF32E}";
                case "JPEG":
                    return "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
                case "PNG":
                    return "{B96B3CAF-0728-11D3-9D7B-0000F81EF32E}";
                case "TIFF":
                    return "{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}";
                default:
                    return "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
            }

        }

        /*
         * Mensajes de errores frecuentes que devuelve la generación del scanner.
         */
        public string errorMeaning(Exception e)
        {
            // Recognises a WIA failure by the hexadecimal code at the end of the exception message
            // and returns a readable explanation. A message ending in any other code is returned
            // unchanged.
            string message = e.Message;
            if (message.EndsWith("0x80210001")) return "An unknown error has occurred with the WIA device.";
            else if (message.EndsWith("0x80210002")) return "Paper is jammed in the scanner's document feeder.";
            else if (message.EndsWith("0x80210003")) return "There are no documents in the document feeder.";
            else if (message.EndsWith("0x80210004")) return "An unspecified problem occurred with the scanner's document feeder.";
            else if (message.EndsWith("0x80210005")) return "The device is offline. Make sure the device is powered on and connected to the PC.";
            else if (message.EndsWith("0x80210006")) return "The device is busy. Close any apps that are using this device or wait for it to finish and then try again.";
            else if (message.EndsWith("0x80210007")) return "The device is warming up.";
            else if (message.EndsWith("0x80210008")) return "There is a problem with the WIA device. Make sure that the device is turned on, online, and any cables are properly connected.";
            else if (message.EndsWith("0x80210009")) return "The WIA device was deleted. It's no longer available.";
            else if (message.EndsWith("0x80210010")) return "Communication with the WIA device failed. Make sure that the device is powered on and connected to the PC. If the problem persists, disconnect and reconnect the device.";
            else if (message.EndsWith("0x80210011")) return "The device doesn't support this command.";
            else if (message.EndsWith("0x80210012")) return "There is an incorrect setting on the WIA device.";
            else if (message.EndsWith("0x80210013")) return "The device is locked. Close any apps that are using this device or wait for it to finish and then try again.";
            else if (message.EndsWith("0x80210014")) return "The device driver threw an exception.";
            else if (message.EndsWith("0x80210015")) return "Did not detect any scanners. Make sure your scanner is both plugged in and turned on.";
            else if (message.EndsWith("0x80210016")) return "One or more of the device’s cover is open.";
            else if (message.EndsWith("0x80210017")) return "The scanner's lamp is off.";
            else if (message.EndsWith("0x80210020")) return "A scan error occurred because of a multiple page feed condition. This feature is available with Windows 8 and later versions of Windows.";
            else if (message.EndsWith("0x80210021")) return "A scan job was interrupted because an Imprinter/Endorser item reached the maximum valid value for WIA_IPS_PRINTER_ENDORSER_COUNTER, and was reset to 0. This feature is available with Windows 8 and later versions of Windows.";
            else return e.Message;
        }

        /*
         * Comprobamos si la carpeta
         * de destino ya existe
         */
        public Boolean existFolder(string path, string name)
        {
            // Joins path and name with a backslash and reports whether a directory, not a file,
            // exists there.
            if (Directory.Exists(path + "\\" + name))
                return true;
            else
                return false;

        }
        /*
         * Creamos la carpeta
         */
        public void createFolder(string path, string name)
        {
            // CreateDirectory also creates any missing parent folders and does nothing when the
            // folder already exists.
            Directory.CreateDirectory(path + "\\" + name);
        }

        /*
         * Obtenemos el número del último archivo generado
         */
        public int findLastFile(string path)
        {
            // The number comes from every digit in the name, so "Scanned12.jpg" yields 12. A
            // matching name with no digits counts as no number. If nothing matches, the result
            // is 1.
            DirectoryInfo directory = new DirectoryInfo(path);
            int value = 0;
            int actualPageNumber = 0;

            // The folder must exist, because GetFiles throws DirectoryNotFoundException otherwise.
            foreach (FileInfo file in directory.GetFiles())
            {
                // Contains matches fileName anywhere in the name and is case-sensitive. Names
                // without digits are skipped, so Int32.Parse never sees an empty string.
                if (file.Name.Contains(this.fileName) && getNumberFromString(file.Name) != "")
                {
                    value = Int32.Parse(getNumberFromString(file.Name));
                    if (value >= actualPageNumber)
                    {
                        actualPageNumber = value;
                    }
                }
            }
            // For example, Scanned3.jpg and Scanned12.jpg give a maximum of 12, so the next number
            // is 13.
            return actualPageNumber + 1;
        }

        /*
         * Obtenemos el número del nombre del archivo
         */
        private String getNumberFromString(String texto)
        {
            // Keeps every digit in its original order and drops everything else, so "a1b2c" gives
            // "12".
            char[] chars = texto.ToCharArray();
            String number = "";

            foreach (char c in chars)
            {
                if (Char.IsDigit(c))
                {
                    number += c;
                }
            }

            return number;
        }

        /*
         * Obtenemos la configuración del equipo, tanto si existe como si no existe se 
         * debe de comprobar.
         */
        public void readConfiguration()
        {
            // Overwrites every option field except filepath, fileName and folderName with the
            // values stored in Settings.
            this.deviceID = Settings.Default.deviceId;
            this.deviceName = Settings.Default.name;
            this.wiaIntent = Settings.Default.wiaIntent;
            this.resolution = Settings.Default.resolution;
            this.imageFormat = Settings.Default.imageFormat;
            this.useAdf = Settings.Default.useAdf;
            this.duplex = Settings.Default.duplex;
            this.pageSize = Settings.Default.pageSize;
        }

        /*
         * Escribimos la configuración del equipo
         */
        public void writeConfiguration()
        {
            // Only assigns the in-memory Settings values; pageSize is not copied back.
            Settings.Default.name = this.deviceName;
            Settings.Default.deviceId = this.deviceID;
            Settings.Default.useAdf = this.useAdf;
            Settings.Default.wiaIntent = this.wiaIntent;
            Settings.Default.resolution = this.resolution;
            Settings.Default.imageFormat = this.imageFormat;
            Settings.Default.duplex = this.duplex;
        }

        public bool exitsDeviceConfiguration()
        {
            // A saved device ID equal to the empty string is taken to mean that no scanner has
            // been stored yet.
            if (Settings.Default.deviceId.Equals(""))
                return false;
            else
                return true;
        }

        public Boolean existsFeeder()
        {
            // connect() returns null when the scanner is not attached or cannot be reached: it
            // has no feeder then.
            Device device = connect();
            if (device == null)
            {
                return false;
            }

            // Any property named Document Handling Select counts as proof of a feeder. Its value
            // is never read, and the name must match exactly.
            foreach (Property prop in device.Properties)
            {
                if (prop.Name == "Document Handling Select")
                {
                    return true;
                }
            }

            return false;
        }
    }
}
