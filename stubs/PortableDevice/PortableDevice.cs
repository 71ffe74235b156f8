// Stand-in for the collector reached over Windows Portable Devices (PortableDeviceApiLib and the
// PortableDevice wrapper classes). Each device is a folder under the folder named by the environment
// variable PELRIREL_DEVICES: the folder's name is the device ID and friendly name, its subfolders and
// files are the device's contents, and copies and deletes act on those files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PortableDeviceApiLib
{
    /// <summary>
    /// RefreshDeviceList must run before GetDevices, which copies as many of the ordinally sorted
    /// folder names as the caller's array holds and always reports the full count (a null array
    /// just gives the count); objects carry local paths as Id, and file transfers overwrite
    /// existing files.
    /// </summary>
    public class PortableDeviceManagerClass
    {
        private string[] deviceIds = new string[0];

        internal static string Root => Environment.GetEnvironmentVariable("PELRIREL_DEVICES") ?? "";

        public void RefreshDeviceList()
        {
            deviceIds = Directory.Exists(Root)
                ? Directory.GetDirectories(Root).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray()
                : new string[0];
        }

        public void GetDevices(string[] ids, ref uint count)
        {
            if (ids != null)
            {
                Array.Copy(deviceIds, ids, Math.Min(ids.Length, deviceIds.Length));
            }
            count = (uint)deviceIds.Length;
        }
    }

    public class PortableDevice
    {
        private readonly string folder;

        public PortableDevice(string deviceId)
        {
            DeviceId = deviceId;
            folder = Path.Combine(PortableDeviceManagerClass.Root, deviceId ?? "");
        }

        public string DeviceId { get; }
        public string FriendlyName => DeviceId;
        public bool IsConnected { get; private set; }

        public void Connect()
        {
            if (string.IsNullOrEmpty(DeviceId) || !Directory.Exists(folder))
            {
                throw new IOException("device not connected: " + DeviceId);
            }
            IsConnected = true;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public PDFolder GetContents()
        {
            return new PDFolder(folder);
        }

        public bool TransferContentToDevice(string fileName, string parentObjectId)
        {
            File.Copy(fileName, Path.Combine(parentObjectId, Path.GetFileName(fileName)), true);
            return true;
        }

        public void DeleteFile(PDFile file)
        {
            File.Delete(file.Id);
        }

        public void DownloadFile(PDFile file, string saveToPath, PortableDevice device)
        {
            File.Copy(file.Id, saveToPath, true);
        }
    }

    public abstract class PDObject
    {
        protected PDObject(string path)
        {
            Id = path;
            Name = Path.GetFileName(path);
        }

        /// <summary>The object's path on this machine.</summary>
        public string Id { get; }
        public string Name { get; }
    }

    public class PDFolder : PDObject
    {
        public PDFolder(string path) : base(path)
        {
        }

        public IEnumerable<PDObject> Files =>
            Directory.GetDirectories(Id).OrderBy(n => n, StringComparer.Ordinal).Select(d => (PDObject)new PDFolder(d))
                .Concat(Directory.GetFiles(Id).OrderBy(n => n, StringComparer.Ordinal).Select(f => new PDFile(f)))
                .ToList();
    }

    public class PDFile : PDObject
    {
        public PDFile(string path) : base(path)
        {
        }
    }
}
