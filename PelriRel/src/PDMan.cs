/*
 * Lists attached portable devices, finds folders and files on one of them, and copies or deletes
 * files between device and PC. The public methods that take a device ID build their own
 * PortableDevice from it, connect, do their work and disconnect in a finally block. Device paths
 * are backslash-joined folder names built from the root, such as "\Internal\Data", and every
 * folder or file lookup walks the content tree from GetContents depth-first. PDCollection supplies
 * the devices that EnumPD connects to in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using PortableDeviceApiLib;
using System.Collections.ObjectModel;
using PelriRel.Properties;
using System.Windows.Forms;
namespace PelriRel
{
    /// <summary>
    /// Holds one device found by EnumPD; id is the value the other PDMan methods take as deviceID,
    /// and name is the friendly name.
    /// </summary>
    class PDItem
    {
        public string id;
        public string name;
    }

    class PDMan
    {
        #region public
        /// <summary>
        /// Reports whether a connection to deviceID can be made; an exception during construction
        /// or Connect gives false.
        /// </summary>
        public static bool IsDeviceAvail(string deviceID)
        {
            PortableDevice device = null;
            try
            {
                device = new PortableDevice(deviceID);
                device.Connect();
                return device.IsConnected;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. When any step fails, a message box is
        /// shown and false is returned, but devices added before the failure stay in the list.
        /// </summary>
        public static bool EnumPD(List<PDItem> devices)
        {
            try
            {
                PDCollection pdc = new PDCollection();
                pdc.Refresh();
                foreach (PortableDevice device in pdc)
                {
                    // Each device is connected only long enough to read its ID and friendly name.
                    // An exception from one device reaches the outer catch and ends the whole
                    // enumeration.
                    try
                    {
                        device.Connect();
                        PDItem item = new PDItem();
                        item.id = device.DeviceId;
                        item.name = device.FriendlyName;
                        devices.Add(item);
                    }
                    finally
                    {
                       device.Disconnect();
                    }
                }
            }
            catch(Exception e)
            {
                System.Windows.Forms.MessageBox.Show(Resources.msgPDErrorEnumDevice);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The connection is closed in the finally block, also when GetFolder throws.
        /// </summary>
        public static bool IsFolderExist(string deviceID, string folderPath)
        {
            // Exceptions from Connect or GetFolder reach the caller instead of giving false; true
            // only when a folder with exactly that root-relative path exists.
            PortableDevice device = new PortableDevice(deviceID);
            device.Connect();
            PDFolder dstFolder;
            try
            {
                dstFolder = PDMan.GetFolder(device, folderPath);
            }
            finally
            {
                device.Disconnect();
            }

            return dstFolder != null;

        }

        /// <summary>
        /// Uploads a local file into the folder found at deviceDbFolder. Gives false when the
        /// folder is missing, when the transfer reports failure, or on any exception.
        /// </summary>
        public static bool CopyToDevice(string deviceID, string deviceDbFolder, string fileName)
        {
            PortableDevice device = new PortableDevice(deviceID);
            try
            {
                device.Connect();
                PDFolder dstFolder = PDMan.GetFolder(device, deviceDbFolder);
                if (dstFolder == null)
                {
                    return false;
                }

                // The target is passed as the folder's object Id, not as its path.
                if (!device.TransferContentToDevice(fileName, dstFolder.Id))
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                device.Disconnect();
            }
        }
        #endregion

        #region delete
        /// <summary>
        /// Returns true when the folder or the file is missing, too, so only an exception gives
        /// false; callers cannot tell a deletion from a no-op by the result.
        /// </summary>
        public static bool DeleteFile(string deviceID, string filePath)
        {
            PortableDevice device = new PortableDevice(deviceID);
            try
            {
                device.Connect();

                // The whole name is compared, ignoring case, so "\Data\a.db" deletes only "a.db".
                string folderName = Path.GetDirectoryName(filePath);
                PDFolder folder = PDMan.GetFolder(device, folderName);
                if (folder != null)
                {
                    string name = Path.GetFileName(filePath);
                    foreach (PDObject pdObject in folder.Files)
                    {
                        if (pdObject is PDFile)
                        {
                            if (string.Equals(pdObject.Name, name, StringComparison.OrdinalIgnoreCase))
                            {
                                device.DeleteFile((PDFile)pdObject);
                                // Only the first file whose name matches is deleted.
                                break;
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// Deletes only files directly in the folder; subfolders and their contents stay. Gives
        /// true when the folder is found, even if it held no files, and false when it is not found
        /// or a step throws.
        /// </summary>
        public static bool DeleteFilesInFolder(string deviceID, string folderName)
        {
            PortableDevice device = new PortableDevice(deviceID);
            try
            {
                device.Connect();

                PDFolder folder = PDMan.GetFolder(device, folderName);
                if (folder != null)
                {
                    foreach (PDObject pdObject in folder.Files)
                    {
                        if (pdObject is PDFile)
                        {
                            device.DeleteFile((PDFile)pdObject);
                        }
                    }
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                device.Disconnect();
            }
        }
        #endregion

        #region copy
        /// <summary>
        /// Gives true after the first matching file is downloaded, and false when the folder or
        /// file is missing or anything throws.
        /// </summary>
        public static bool CopyToPC(string deviceID, string srcFilePath, string dstFilePath)
        {
            PortableDevice device = new PortableDevice(deviceID);
            try
            {
                device.Connect();

                // For "\Data\abc.cfd" this gives "\Data", which GetFolder compares against the
                // paths it builds from the root.
                string folderName = Path.GetDirectoryName(srcFilePath);
                PDFolder folder = PDMan.GetFolder(device, folderName);
                if (folder == null)
                {
                    return false;
                }

                // The device file is the one named by the source path (whole name, ignoring case);
                // the destination may carry another name, such as "abc_1.cfd" for "abc.cfd".
                string name = Path.GetFileName(srcFilePath);
                foreach (PDObject pdObject in folder.Files)
                {
                    if (pdObject is PDFile)
                    {
                        if (string.Equals(pdObject.Name, name, StringComparison.OrdinalIgnoreCase))
                        {
                            device.DownloadFile((PDFile)pdObject, dstFilePath, device);
                            return true;
                        }
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                device.Disconnect();
            }
        }
        
        /// <summary>
        /// Downloads every plain-named file directly in srcFolder to WavePath, appending extension
        /// to the device's full name, so "rec01" with ".wav" becomes WavePath\rec01.wav and "a.txt"
        /// with ".bak" becomes a.txt.bak. Subfolders are not entered.
        /// </summary>
        public static void CopyFilesInFolder(string deviceID, string srcFolder, string WavePath, string extension)
        {
            PortableDevice device = new PortableDevice(deviceID);
            try
            {
                device.Connect();

                PDFolder folder = PDMan.GetFolder(device, srcFolder);
                foreach (PDObject pdObject in folder.Files)
                {
                    if (pdObject is PDFile)
                    {
                        // Names that fail IsPlainFileName are skipped, so the joined destination
                        // stays a single file name under WavePath.
                        if (!IsPlainFileName(pdObject.Name))
                        {
                            continue;
                        }

                        device.DownloadFile((PDFile)pdObject, WavePath + "\\" + pdObject.Name + extension, device);
                    }
                }
            }
            catch
            {
                // Every failure, including a srcFolder that is not found, reaches the caller as an
                // Exception whose message is only "CopyFilesInFolder".
                throw new Exception("CopyFilesInFolder");
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// Rejects empty names, "." and "..", and names holding any character invalid in a file
        /// name, which covers both '\' and '/'; "rec01" passes, "..\x" does not.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name != "."
                && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
        #endregion

        #region find file
        /// <summary>
        /// Returns the root-relative path of the first file, in depth-first listing order, whose
        /// name starts with fileName ignoring case, or "" when none does. Failures become an
        /// Exception with message "FindFile".
        /// </summary>
        public static string FindFile(string deviceID, string fileName)
        {
            PortableDevice device = new PortableDevice(deviceID);
            try
            {
                device.Connect();
                return GetFile(device, fileName);
            }
            catch
            {
                throw new Exception("FindFile");
            }
            finally
            {
                device.Disconnect();
            }
        }

        private static string GetFile(PortableDevice device, string fileName)
        {
            PDFolder root = device.GetContents();
            string currentPath = "";
            return SearchFile(device, root, currentPath, fileName);
        }        

        /// <summary>
        /// Files and subfolders are handled in the order folder.Files lists them, so a match inside
        /// an earlier subfolder wins over a matching file listed later. Exceptions are rewrapped as
        /// "SearchFile" at each level.
        /// </summary>
        private static string SearchFile(PortableDevice device, PDFolder folder, string currentPath, string fileName)
        {
            try
            {
                foreach (PDObject pdObject in folder.Files)
                {
                    if (pdObject is PDFile)
                    {
                        if (pdObject.Name.StartsWith(fileName, true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            // The returned path ends with the file's own name, so searching "log"
                            // that finds "log2023.txt" in "\A" gives "\A\log2023.txt".
                            return currentPath + "\\" + pdObject.Name;
                        }
                    }
                    else if (pdObject is PDFolder)
                    {
                        // An empty result means nothing matched in that subtree, and the loop goes
                        // on with the next sibling.
                        string found = SearchFile(device, (PDFolder)pdObject, currentPath + "\\" + pdObject.Name, fileName);
                        if (found != "")
                        {
                            return found;
                        }
                    }
                }

                return "";
            }
            catch
            {
                throw new Exception("SearchFile");
            }
        }
        #endregion

        #region find file condition
        /// <summary>
        /// Like FindFile, but the returned path must also contain conditionName, ignoring case.
        /// Failures use the same "FindFile" message as FindFile.
        /// </summary>
        public static string ConditionFindFile(string deviceID, string fileName, string conditionName)
        {
            PortableDevice device = new PortableDevice(deviceID);
            try
            {
                device.Connect();
                return ConditionGetFile(device, fileName, conditionName);
            }
            catch
            {
                throw new Exception("FindFile");
            }
            finally
            {
                device.Disconnect();
            }
        }

        private static string ConditionGetFile(PortableDevice device, string fileName, string conditionName)
        {
            PDFolder root = device.GetContents();
            string currentPath = "";
            return ConditionSearchFile(device, root, currentPath, fileName, conditionName);
        }

        private static string ConditionSearchFile(PortableDevice device, PDFolder folder, string currentPath, string fileName, string conditionName)
        {
            try
            {
                foreach (PDObject pdObject in folder.Files)
                {
                    if (pdObject is PDFile)
                    {
                        // The condition is tested against the containing folder's path, not the
                        // file name: with fileName "log" and conditionName "Backup",
                        // "\Backup\log1.txt" is accepted, while "logBackup.txt" in "\Data" is not.
                        if (pdObject.Name.StartsWith(fileName, true, System.Globalization.CultureInfo.CurrentCulture) && currentPath.IndexOf(conditionName, StringComparison.OrdinalIgnoreCase) >= 0) 
                        {
                            return currentPath + "\\" + pdObject.Name;
                        }
                    }
                    else if (pdObject is PDFolder)
                    {
                        // Subfolders are searched with SearchFile2, and its result is kept only
                        // when the whole returned path contains conditionName.
                        string found = SearchFile2(device, (PDFolder)pdObject, currentPath + "\\" + pdObject.Name, fileName , conditionName);
                        if (found != "" && found.IndexOf(conditionName, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return found;
                        }
                    }
                }

                return "";
            }
            catch
            {
                throw new Exception("SearchFile");
            }
        }

        /// <summary>
        /// This connection is separate from the one ConditionFindFile opens for the same device,
        /// and it is closed in the finally block, also when the search throws.
        /// </summary>
        public static bool IsFileExist(string deviceID, string fileName, string conditionName)
        {
            // True when ConditionFindFile returns a path. Its failures reach the caller as
            // exceptions instead of giving false.
            PortableDevice device = new PortableDevice(deviceID);
            device.Connect();
            string found;
            try
            {
                found = ConditionFindFile(deviceID, fileName, conditionName);
            }
            finally
            {
                device.Disconnect();
            }

            return !string.IsNullOrEmpty(found);
        }
        /// <summary>
        /// Returns the first prefix match among this folder's own files without testing
        /// conditionName and searches no further in that folder. Only results coming back from
        /// deeper subfolders are tested here; the caller tests the rest.
        /// </summary>
        private static string SearchFile2(PortableDevice device, PDFolder folder, string currentPath, string fileName, string conditionName)
        {
            try
            {
                foreach (PDObject pdObject in folder.Files)
                {
                    if (pdObject is PDFile)
                    {
                        if (pdObject.Name.StartsWith(fileName, true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            return currentPath + "\\" + pdObject.Name;
                        }
                    }
                    else if (pdObject is PDFolder)
                    {
                        string found = SearchFile2(device, (PDFolder)pdObject, currentPath + "\\" + pdObject.Name, fileName , conditionName);
                        if(found != "" && found.IndexOf(conditionName, StringComparison.OrdinalIgnoreCase)>=0)
                        {
                            return found;
                        }
                    }
                }

                return "";
            }
            catch
            {
                throw new Exception("SearchFile");
            }
        }
        #endregion

        #region get folder
        /// <summary>
        /// folderName must be a root-relative path starting with a backslash, such as
        /// "\Internal\Data", because every path SearchFolder builds starts with one. Gives null
        /// when no folder matches.
        /// </summary>
        private static PDFolder GetFolder(PortableDevice device, string folderName)
        {
            try
            {
                PDFolder root = device.GetContents();
                string currentPath = "";
                // Path.GetDirectoryName may give '/' where the device path has '\'.
                return SearchFolder(device, root, currentPath, folderName.Replace('/', '\\'));
            }
            catch
            {
                throw new Exception("GetFolder");
            }
        }

        /// <summary>
        /// Depth-first search that descends into every folder, not only those on the way to the
        /// target. An exception at one level gives null for that branch, and the parent goes on
        /// with the remaining siblings.
        /// </summary>
        static PDFolder SearchFolder(PortableDevice device, PDFolder folder, string currentPath, string folderName)
        {
            try
            {
                foreach (PDObject pdObject in folder.Files)
                {
                    if (pdObject is PDFolder)
                    {
                        // At the root, folder "Internal" gives "\Internal"; inside it, "Data"
                        // gives "\Internal\Data". The comparison ignores case.
                        if (string.Equals(currentPath + "\\" + pdObject.Name, folderName, StringComparison.OrdinalIgnoreCase))
                        {
                            return (PDFolder)pdObject;
                        }
                        else
                        {
                            PDFolder pdf = SearchFolder(device, (PDFolder)pdObject, currentPath + "\\" + pdObject.Name, folderName);
                            if (pdf != null)
                            {
                                return pdf;
                            }
                        }
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }

    #region PDCollection
    /// <summary>
    /// A list of PortableDevice objects, one per ID the device manager reports. Refresh adds to it
    /// without clearing, and EnumPD calls it once on a new collection.
    /// </summary>
    public class PDCollection : Collection<PortableDevice>
    {
        private readonly PortableDeviceManagerClass deviceManager;
        public PDCollection() : base()
        {
            deviceManager = new PortableDeviceManagerClass();
        }

        public void Refresh()
        {
            try
            {
                // Updates the manager's device list before counting, so the count and the IDs
                // describe the same state.
                deviceManager.RefreshDeviceList();
                uint count = 0;

                //Get object for count
                deviceManager.GetDevices(null, ref count);
                // The first GetDevices call, given no buffer, only sets count; this array is sized
                // from it for the second call.
                string[] list = new string[count];

                //Assign the ID's of connected devices
                deviceManager.GetDevices(list, ref count);

                foreach (var deviceId in list)
                {
                    this.Add(new PortableDevice(deviceId));
                }    
            }
            catch
            {
                // Any failure reaches the caller as an Exception with message "Refresh", which
                // EnumPD catches and reports with a message box.
                throw new Exception("Refresh");
            }
        }
    }

#endregion
}
