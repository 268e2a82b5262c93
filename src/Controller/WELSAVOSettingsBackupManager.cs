/*
 * Keeps copies of the user's settings files in the backup folder. The public TakeBackup records
 * one shared time, then for each named file copies the current settings file over its standing
 * backup. Before that copy, the old backup is saved under a name ending in that time, but only
 * when its contents differ from the current file. FirstRunBackup instead packs a fixed list of
 * settings files into one zip named after the running version, and returns at once when that zip
 * already exists. A failure on one file is logged and the remaining files are still processed.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Controller
{
    internal class WELSAVOSettingsBackupManager
    {
        #region Members
        /// <summary>
        /// Set once by the public TakeBackup so every archive copy made in that run gets the same
        /// suffix. The private overload reads it, so it relies on the public method having set it
        /// first.
        /// </summary>
        private static DateTime timestamp;
        #endregion

        #region Public Methods

        public static void TakeBackup()
        {
            timestamp = DateTime.Now;
            TakeBackup("GlobalSettings.xml");
            TakeBackup("OpenWorksheetsMetaInfo.xml");
            TakeBackup("Downloader.xml");
            TakeBackup("Favorites.xml");
            TakeBackup("WELSAVOStdGridViews.xml");
            TakeBackup("Portfolio.xml");
            TakeBackup("Alerts.xml");
            TakeBackup("QuotesTicker.xml");
            TakeBackup("WELSAVOGridViewStyle.xml");
        }

        public static bool FirstRunBackup()
        {
            try
            {
                // For example, a version that prints as 3 gives FirstRun3.zip. If that zip exists,
                // it is left untouched and true is returned.
                string zipPath = WELSAVOConstants.Paths.GetUserSettingBackupPath("FirstRun" + WELSAVOGlobals.version.ToString() + ".zip");
                if (File.Exists(zipPath))
                {
                    return true;
                }

                // Eight files. Unlike TakeBackup, this list leaves out WELSAVOGridViewStyle.xml.
                string[] settingFiles = new string[] { "GlobalSettings.xml", "OpenWorksheetsMetaInfo.xml", "Downloader.xml", "Favorites.xml", "WELSAVOStdGridViews.xml", "Portfolio.xml", "Alerts.xml", "QuotesTicker.xml" };

                // One checksum object is reset and reused for each entry.
                Crc32 crc = new Crc32();
                ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipPath));
                zipStream.SetLevel(9);
                int entryIndex = 1;

                foreach (string fileName in settingFiles)
                {
                    // A file that cannot be read is logged and left out, so the zip may hold fewer
                    // than eight entries and the method still returns true.
                    try
                    {
                        FileStream fileStream = File.OpenRead(WELSAVOConstants.Paths.GetUserSettingPath(fileName));
                        byte[] buffer = new byte[fileStream.Length];
                        fileStream.Read(buffer, 0, buffer.Length);
                        fileStream.Close();

                        ZipEntry entry = new ZipEntry(ZipEntry.CleanName(fileName));
                        entry.DateTime = DateTime.Now;
                        entry.Comment = fileName;
                        entry.ZipFileIndex = entryIndex++;
                        // Size and CRC are set before PutNextEntry, so the entry header carries
                        // them.
                        entry.Size = buffer.Length;

                        crc.Reset();
                        crc.Update(buffer);
                        entry.Crc = crc.Value;

                        zipStream.PutNextEntry(entry);
                        zipStream.Write(buffer, 0, buffer.Length);
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
                }

                zipStream.Finish();
                zipStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Only a failure outside the per-file loop, such as creating the zip itself, leads
                // to the false result.
                WELSAVOExceptions.LogToConsole(ex);
            }
            return false;
        }

        #endregion

        #region Private Methods

        private static void TakeBackup(string fileName)
        {
            try
            {
                string settingPath = WELSAVOConstants.Paths.GetUserSettingPath(fileName);
                string backupPath = WELSAVOConstants.Paths.GetUserSettingBackupPath(fileName);
                // The archive name is the file name, a dot, and the shared time as fourteen digits
                // in yyyyMMddHHmmss form.
                string archivePath = WELSAVOConstants.Paths.GetUserSettingBackupPath(fileName + "." + timestamp.ToString("yyyyMMddHHmmss"));

                if (File.Exists(settingPath))
                {
                    if (File.Exists(backupPath))
                    {
                        string settingContent = FileUtils.GetFileContent(settingPath);
                        string backupContent = FileUtils.GetFileContent(backupPath);
                        // Matching content means nothing new would be kept, so no archive is made.
                        // Only a backup that differs is set aside before it is overwritten.
                        if (settingContent != backupContent)
                        {
                            // Copy without overwrite throws if that archive name already exists.
                            // The catch logs it, and the backup below is then not refreshed.
                            File.Copy(backupPath, archivePath);
                        }
                    }
                    // Overwrite is true, so afterwards the backup equals the current settings
                    // file, whether or not a backup existed before.
                    File.Copy(settingPath, backupPath, true);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        #endregion
    }
}
