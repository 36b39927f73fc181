/*
 * Static helpers for a viewer's menu actions: zoom stepping, building bitmaps from raw pixel
 * buffers, drive checks, recording file names, starting and stopping recording on the selected
 * tile, and date parsing. ScreenRecord is the central routine. It takes the selected tile from the
 * shared screen list and builds a file name with GetNowtimeFileName. It then toggles recording
 * through the screen, either silently or through reusable static dialogs that ask for a folder and
 * report where the file went. The static folder path and the active-recording counter are shared
 * across every call, so starts and stops must be paired for the counter to return to zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;
using CommonLib;
using CommonLib.Channels;

namespace CommonMenuControlLib
{
    public class CommonFunction
    {
        /// <summary>
        /// Its SelectedPath is passed as the folder when a recording is stopped in path-dialog
        /// mode. It is static, so the same instance serves every call.
        /// </summary>
        private static FolderBrowserDialog SettingRecPathDialog = new FolderBrowserDialog();
        /// <summary>
        /// Shared completion message box, created once when the type initialises. ScreenRecord
        /// resets its title, text and parent screen before each ShowDialog, so no stale text
        /// carries over between recordings.
        /// </summary>
        private static CommonMessageForms.TwoBtnForm RecFolder = new
                       CommonMessageForms.TwoBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_RECORING"),
                       CommonMessageForms.MSG_IMAGE_TYPE.WARNING, CommonMessageForms.MSG_FORM_TYPE.ONLY_TEXT, null);
        /// <summary>
        /// Shared folder chooser. Its FilePath keeps the folder picked when a recording started.
        /// The stop branch of path-dialog mode reads that folder back for the completion message
        /// and for opening the folder.
        /// </summary>
        private static CommonMessageForms.FilePathForm RecPathSelectForm = new
                       CommonMessageForms.FilePathForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_RECORING"),
                       CommonMessageForms.MSG_IMAGE_TYPE.WARNING, null);
        /// <summary>
        /// Folder used by the no-popup and no-path-dialog start and stop branches. Stopping must
        /// reuse the folder the start stored here. The no-path-dialog stop branch resets it to
        /// empty once m_nRecordCount returns to zero.
        /// </summary>
        private static String m_strInitPath = "";
        /// <summary>
        /// Running count of recordings started through this class. It goes up on each start and
        /// down only when the tile reports it is no longer recording after a stop request.
        /// </summary>
        private static int m_nRecordCount = 0;
        /// <summary>
        /// Registers a recording started elsewhere: it bumps the shared counter and replaces the
        /// shared folder, so a later stop in ScreenRecord uses this path.
        /// </summary>
        public static void SetInitPath(String strPath)
        { m_nRecordCount++; m_strInitPath = strPath; }

        /// <summary>
        /// Steps a digital-zoom ratio by 0.5 within 1.0–16.0. Zooming in from 15.8 gives 16.3,
        /// which is clamped to 16.0. Zooming out from 3.0 gives 2.5, and any ratio at or below 1.0
        /// becomes 1.0.
        /// </summary>
        public static float GetZoomValue(float fDzRatio, bool IsZoomIn)
        {
            float ZoomValue = fDzRatio;

            if (IsZoomIn)
            {
                if (ZoomValue < 16.0f)
                {
                    ZoomValue = ZoomValue + 0.5f;
                    if (ZoomValue > 16.0f) { ZoomValue = 16.0f; }
                }
                else
                {
                    ZoomValue = 16.0f;
                }
            }
            else
            {
                if (ZoomValue > 1.0f)
                {
                    ZoomValue = ZoomValue - 0.5f;

                }
                else
                {
                    ZoomValue = 1.0f;
                }
            }


            return ZoomValue;

        }

        /// <summary>
        /// Picks the pixel format from the bytes per pixel implied by the buffer size. 640×480 with
        /// 921,600 bytes gives 921600/640/480 = 3, which is 24bpp. 1,228,800 bytes gives 4, which
        /// is 32bpp. Any other quotient also falls back to 24bpp.
        /// </summary>
        public unsafe static Bitmap CopyDataToBitmap(int Bitmap_Width, int Bitmap_Height, byte[] data)
        {
            PixelFormat px_format = PixelFormat.Format24bppRgb;

            int px_byte = data.Length / Bitmap_Width/ Bitmap_Height;

            if (px_byte == 4)
            {
                px_format = PixelFormat.Format32bppRgb;
            }
            //Here create the Bitmap to the know height, width and format
            Bitmap bmp = new Bitmap(Bitmap_Width, Bitmap_Height, px_format);

            //Create a BitmapData and Lock all pixels to be written 
            BitmapData bmpData = bmp.LockBits(
                                 new Rectangle(0, 0, bmp.Width, bmp.Height),
                                 ImageLockMode.WriteOnly, bmp.PixelFormat);

            //Copy the data from the byte array into BitmapData.Scan0
            Marshal.Copy(data, 0, bmpData.Scan0, data.Length);

            // The bits must be unlocked before the bitmap is returned, or later GDI+ drawing of it
            // fails.
            bmp.UnlockBits(bmpData);

            return bmp;

        }

        /// <summary>
        /// Same copy as the overload above, but the caller states the format instead of having it
        /// inferred from the buffer size. Marshal.Copy writes data.Length bytes from Scan0 in one
        /// block, so the array must already match the locked buffer's row layout and fit within it.
        /// </summary>
        public static Bitmap CopyDataToBitmap(int Bitmap_Width, int Bitmap_Height, byte[] data, PixelFormat format)
        {
            //Here create the Bitmap to the know height, width and format
            Bitmap bmp = new Bitmap(Bitmap_Width, Bitmap_Height, format);

            //Create a BitmapData and Lock all pixels to be written 
            BitmapData bmpData = bmp.LockBits(
                                 new Rectangle(0, 0, bmp.Width, bmp.Height),
                                 ImageLockMode.WriteOnly, bmp.PixelFormat);

            //Copy the data from the byte array into BitmapData.Scan0
            Marshal.Copy(data, 0, bmpData.Scan0, data.Length);

            bmp.UnlockBits(bmpData);
            return bmp;

        } 

        /// <summary>
        /// Checks whether the drive holding a path exists and its root is reachable. Every drive is
        /// compared and the result is true if any one matches.
        /// </summary>
        public static bool CheckAvailabeDisk(string DiretoryPath)
        {
            bool IsExistDisk = false;
            DriveInfo[] AryDrives = DriveInfo.GetDrives();

            foreach (DriveInfo drive in AryDrives)
            {
                // When the first backslash is not the last character, as in "D:\Rec\Cam",
                // everything from it on is removed ("D:"). A backslash is then re-added ("D:\") to
                // match DriveInfo.Name. A bare root such as "D:\" is compared as given.
                if (DiretoryPath.IndexOf("\\") != DiretoryPath.Length - 1)
                {
                    if (drive.Name ==
                        String.Format("{0}\\", DiretoryPath.Remove(DiretoryPath.IndexOf("\\"),
                        DiretoryPath.Length - DiretoryPath.IndexOf("\\"))) && drive.RootDirectory.Exists)
                    {
                        IsExistDisk = true;
                    }
                }
                else
                {
                    if (drive.Name == DiretoryPath && drive.RootDirectory.Exists)
                    {
                        IsExistDisk = true;
                    }
                }
            }

            return IsExistDisk;
        }

        /// <summary>
        /// Builds "Model_CamName(Ext)" from the device and tile names, picking the second camera
        /// name when the system shows name 2. It carries no timestamp.
        /// </summary>
        public static String GetNowtimeFileName(String strModelName, CommonLib.RECORD_FILE_TYPE RecType,
                   CommonLib.Control.TileStatus Tile_info, SystemInfo Sys_Info)
        {
            String strFileName;

            //for name fixed
            if (!Sys_Info.m_bViewCamName2)
            {
                strFileName = String.Format("{0}_{1}({2})", strModelName, Tile_info.m_strCamName, Tile_info.m_strCamNameExt);
            }
            else
            {
                strFileName = String.Format("{0}_{1}({2})", strModelName, Tile_info.m_strCamName2, Tile_info.m_strCamNameExt);
            }

            // Each character Windows forbids in file names (\ / : * ? " < > |) becomes '.'. For
            // example "DVR_Lobby(1/2)" becomes "DVR_Lobby(1.2)".
            strFileName = strFileName.Replace("\\", ".").Replace("/", ".").Replace(":", ".").Replace("*", ".").Replace("?", ".").Replace("\"", ".").Replace("<", ".").Replace(">", ".").Replace("|", ".");
            // SEC and AVI get their extension here. Any other record type returns the name without
            // an extension.
            if (RecType == CommonLib.RECORD_FILE_TYPE.SEC) { strFileName = String.Format("{0}.sec", strFileName); }
            else if (RecType == CommonLib.RECORD_FILE_TYPE.AVI) { strFileName = String.Format("{0}.avi", strFileName); }
            return strFileName;
        }

        /// <summary>
        /// Same name as the overload above, but without replacing forbidden characters and without
        /// an extension. Callers must sanitise the result themselves if it becomes a file name.
        /// </summary>
        public static String GetNowtimeFileName(SystemInfo Sys_Info, CommonLib.Control.TileStatus Tile_info, String strModelName)
        {
            String strFileName;

            //for name fixed
            if (!Sys_Info.m_bViewCamName2)
            {
                strFileName = String.Format("{0}_{1}({2})", strModelName, Tile_info.m_strCamName, Tile_info.m_strCamNameExt);
            }
            else
            {
                strFileName = String.Format("{0}_{1}({2})", strModelName, Tile_info.m_strCamName2, Tile_info.m_strCamNameExt);
            }

            return strFileName;
        }

        /// <summary>
        /// Sanitises the name as GetNowtimeFileName does, then appends "_" plus a 14-digit
        /// yyyyMMddHHmmss stamp and ".jpg". Fields are zero-padded, so month 7 becomes "07" and a
        /// time of 9:05:03 becomes "090503".
        /// </summary>
        public static String AddSystemTime(String FileName, SYSTEM_TIME CaptureSysTime)
        {
            String strFileName = FileName.Replace("\\", ".").Replace("/", ".").Replace(":", ".").Replace("*", ".").Replace("?", ".").Replace("\"", ".").Replace("<", ".").Replace(">", ".").Replace("|", ".");
            strFileName = String.Format("{0}_{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}.jpg", strFileName,
                 CaptureSysTime.wYear, CaptureSysTime.wMonth, CaptureSysTime.wDay,
                 CaptureSysTime.wHour, CaptureSysTime.wMinute, CaptureSysTime.wSecond);

            return strFileName;
        }

        /// <summary>
        /// Toggles recording on the selected tile: a tile that is not recording starts, and one
        /// that is recording stops. bEndPopUp=false does this silently with no dialogs. Otherwise
        /// m_bShowRecordPath decides whether a folder chooser appears before starting; either way a
        /// completion box can open the folder after stopping.
        /// </summary>
        public static void ScreenRecord(ref List<XScreenCtrl.XScreen> Ref_lstscreen, String strDeviceName, Screen locatedScreen,
                                      SystemInfo SysInfo, bool bEndPopUp=true)
        {
            CommonLib.Control.TileStatus tiles = null;
            CommonLib.Control.TileStatus m_Showtiles = null;
            String strFileName = ""; 
            String strCamName = ""; 
            String strPassword = "";
            // The backup password is taken from the first screen in the list, not from the
            // selected one.
            if (SysInfo.m_bSecBackupPassword)
            {
                strPassword = Ref_lstscreen[0].strUserPassword;
            }

            lock (Ref_lstscreen)
            {
                // If several screens are flagged as selected, the last one wins for tiles and
                // strFileName.
                for (int i = 0; i < Ref_lstscreen.Count; i++)
                {
                    if (Ref_lstscreen[i].bSelectedScreen)
                    {
                        tiles = Ref_lstscreen[i].GetSelectedTileStatus();

                        strFileName = GetNowtimeFileName(strDeviceName, SysInfo.m_nRecFileType, tiles, SysInfo);
                    }
                }

                // With no selected screen, tiles stays null and the method does nothing.
                if (tiles != null)
                {
                    if (!SysInfo.m_bViewCamName2)
                    {
                        strCamName = String.Format("{0}({1})", tiles.m_strCamName, tiles.m_strCamNameExt);
                    }
                    else
                    {
                        strCamName = String.Format("{0}({1})", tiles.m_strCamName2, tiles.m_strCamNameExt);
                    }
                    //==========================CHECK SHOW REC PATH===========================
                    if (!bEndPopUp)
                    {
                        if (!tiles.m_bRecord)
                        {
                            for (int i = 0; i < Ref_lstscreen.Count; i++)
                            {
                                if (Ref_lstscreen[i].bSelectedScreen)
                                {
                                    // The counter is raised before the start call and whatever the
                                    // outcome of that call.
                                    m_nRecordCount++;
                                    m_strInitPath = SysInfo.m_strRecordPath;
                                    m_Showtiles = Ref_lstscreen[i].SetRecord_SelectedTile(true,
                                                    m_strInitPath,
                                                    strFileName, strDeviceName,
                                                    strCamName, strPassword,
                                                    SysInfo.m_nRecFileType,
                                                    SysInfo.m_nRecordDuration,
                                                    false);
                                }
                            }
                        }
                        else if (tiles.m_bRecord)
                        {
                            for (int i = 0; i < Ref_lstscreen.Count; i++)
                            {
                                if (Ref_lstscreen[i].bSelectedScreen)
                                {
                                    m_Showtiles = Ref_lstscreen[i].SetRecord_SelectedTile(false,
                                                   m_strInitPath,
                                                   strFileName, strDeviceName,
                                                   strCamName, strPassword,
                                                   0, 0,
                                                   false);

                                    // The counter only drops when the tile confirms it stopped, so
                                    // a failed stop leaves the count unchanged.
                                    if (m_Showtiles != null && !m_Showtiles.m_bRecord)
                                    {
                                        m_nRecordCount--;
                                    }
                                }
                            }
                        }
                        // Silent mode ends here, so no message box or folder dialog is ever shown
                        // from this path.
                        return;
                    }

                    if (SysInfo.m_bShowRecordPath)
                    {
                        if (!tiles.m_bRecord)
                        {
                            RecPathSelectForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_REC_FOLDER");
                            RecPathSelectForm.TitleText = CommonLib.Language.GetInstance().GetText("IDS_CMS_RECORING");
                            RecPathSelectForm.FilePath = SysInfo.m_strRecordPath;
                            RecPathSelectForm.Init_Language();
                            RecPathSelectForm.ParentScreeen = locatedScreen;

                            // Cancelling the folder chooser aborts the start without touching the
                            // counter or any tile.
                            if (RecPathSelectForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                for (int i = 0; i < Ref_lstscreen.Count; i++)
                                {
                                    if (Ref_lstscreen[i].bSelectedScreen)
                                    {
                                        m_Showtiles = Ref_lstscreen[i].SetRecord_SelectedTile(true,
                                                        RecPathSelectForm.FilePath,
                                                        strFileName, strDeviceName,
                                                        strCamName, strPassword,
                                                        SysInfo.m_nRecFileType,
                                                        SysInfo.m_nRecordDuration,
                                                        true);
                                        // Counted after the start call, and regardless of whether
                                        // the tile actually began recording.
                                        m_nRecordCount++;
                                    }
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if (tiles.m_bRecord)
                        {
                            for (int i = 0; i < Ref_lstscreen.Count; i++)
                            {
                                if (Ref_lstscreen[i].bSelectedScreen)
                                {
                                    m_Showtiles = Ref_lstscreen[i].SetRecord_SelectedTile(false,
                                                   SettingRecPathDialog.SelectedPath,
                                                   strFileName, strDeviceName,
                                                   strCamName, strPassword,
                                                   0, 0,
                                                   true);
                                    if (m_Showtiles != null && !m_Showtiles.m_bRecord)
                                    {
                                        m_nRecordCount--;
                                    }
                                }
                            }

                            // The completion box appears only when the last stop call reported the
                            // tile stopped.
                            if (m_Showtiles != null && !m_Showtiles.m_bRecord)
                            {
                                #region Load msg box
                                RecFolder.TitleText = CommonLib.Language.GetInstance().GetText("IDS_CMS_RECORING");
                                RecFolder.LoadText(CommonMessageForms.MSG_FORM_TYPE.ONLY_TEXT);

                                // An empty FilePath, meaning no folder was picked earlier, falls
                                // back to the configured record path.
                                if (RecPathSelectForm.FilePath != "")
                                {
                                    RecFolder.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_REC_COMPLETED")
                                                                              + "\r\n" + RecPathSelectForm.FilePath;
                                }
                                else
                                {
                                    RecFolder.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_REC_COMPLETED")
                                                              + "\r\n" + SysInfo.m_strRecordPath;
                                }
                                RecFolder.ParentScreeen = locatedScreen;

                                // Appends an extra note for large AVI recordings. 3,000,000 pixels
                                // or more qualifies, for example 2048×1536 = 3,145,728. 1600×1200
                                // is only 1,920,000 pixels, so it is listed explicitly to also get
                                // the note.
                                if (tiles.m_nImgHeight * tiles.m_nImgWidth >= 3000000 || (tiles.m_nImgWidth == 1600 && tiles.m_nImgHeight == 1200))
                                {
                                    if (SysInfo.m_nRecFileType == CommonLib.RECORD_FILE_TYPE.AVI)
                                    {
                                        RecFolder.MessageText += "\r\n\r\n" + CommonLib.Language.GetInstance().GetText("IDS_CMS_OVER_THREE_MEGA_PIXEL_FOR_AVI_BACKUP");
                                    }
                                }
                                #endregion

                                // OK opens the folder in the Windows shell through Process.Start.
                                // A chosen folder that no longer exists shows an error box
                                // instead.
                                if (RecFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    if (RecPathSelectForm.FilePath != "")
                                    {
                                        if (System.IO.Directory.Exists(RecPathSelectForm.FilePath))
                                        {
                                            System.Diagnostics.Process.Start(RecPathSelectForm.FilePath);
                                        }
                                        else 
                                        {
                                            CommonMessageForms.OneBtnForm m_WarningForm = new CommonMessageForms.OneBtnForm("",
                                            CommonMessageForms.MSG_IMAGE_TYPE.ERROR, locatedScreen);
                                            m_WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_WRONG_PATH");
                                            m_WarningForm.ShowDialog();
                                        }
                                    }
                                    else
                                    {
                                        // The configured path is opened without the existence
                                        // check used for a chosen folder.
                                        System.Diagnostics.Process.Start(SysInfo.m_strRecordPath);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!tiles.m_bRecord)
                        {
                            for (int i = 0; i < Ref_lstscreen.Count; i++)
                            {
                                if (Ref_lstscreen[i].bSelectedScreen)
                                {
                                    m_nRecordCount++;
                                    // Stored so the matching stop call and its completion message
                                    // use the same folder even if settings change in between.
                                    m_strInitPath = SysInfo.m_strRecordPath;

                                    m_Showtiles = Ref_lstscreen[i].SetRecord_SelectedTile(true,
                                                    m_strInitPath,
                                                    strFileName, strDeviceName,
                                                    strCamName, strPassword,
                                                    SysInfo.m_nRecFileType,
                                                    SysInfo.m_nRecordDuration,
                                                    true);
                                }
                            }
                        }
                        else if (tiles.m_bRecord)
                        {
                            for (int i = 0; i < Ref_lstscreen.Count; i++)
                            {
                                if (Ref_lstscreen[i].bSelectedScreen)
                                {
                                    m_Showtiles = Ref_lstscreen[i].SetRecord_SelectedTile(false,
                                                   m_strInitPath,
                                                   strFileName, strDeviceName,
                                                   strCamName, strPassword,
                                                   0, 0,
                                                   true);
                                    if (m_Showtiles != null && !m_Showtiles.m_bRecord)
                                    {
                                        m_nRecordCount--;
                                    }
                                }
                            }

                            if (m_Showtiles != null && !m_Showtiles.m_bRecord)
                            {
                                #region Load msg box
                                RecFolder.TitleText = CommonLib.Language.GetInstance().GetText("IDS_CMS_RECORING");
                                RecFolder.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_REC_COMPLETED") + "\r\n" + m_strInitPath;
                                RecFolder.ParentScreeen = locatedScreen;
                                RecFolder.LoadText(CommonMessageForms.MSG_FORM_TYPE.ONLY_TEXT);

                                if (tiles.m_nImgHeight * tiles.m_nImgWidth >= 3000000 || (tiles.m_nImgWidth == 1600 && tiles.m_nImgHeight == 1200))
                                {
                                    if (SysInfo.m_nRecFileType == CommonLib.RECORD_FILE_TYPE.AVI)
                                    {
                                        RecFolder.MessageText += "\r\n\r\n" + CommonLib.Language.GetInstance().GetText("IDS_CMS_OVER_THREE_MEGA_PIXEL_FOR_AVI_BACKUP");
                                    }
                                }
                                #endregion

                                if (RecFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    if (System.IO.Directory.Exists(m_strInitPath))
                                    {
                                        System.Diagnostics.Process.Start(m_strInitPath);
                                    }
                                    else
                                    {
                                        CommonMessageForms.OneBtnForm m_WarningForm = new CommonMessageForms.OneBtnForm("",
                                        CommonMessageForms.MSG_IMAGE_TYPE.ERROR, locatedScreen);
                                        m_WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_WRONG_PATH");
                                        m_WarningForm.ShowDialog();
                                    }

                                }

                                // Once every counted recording has stopped, the shared folder is
                                // reset so the next start stores a fresh one.
                                if (m_nRecordCount == 0)
                                {
                                    m_strInitPath = ""; //init
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries day-first en-GB parsing, then month-first en-US. A string whose first field is 13
        /// or more fails en-US but parses in en-GB. One whose second field exceeds 12 fails en-GB
        /// and falls through to en-US. If both fail, the result is DateTime.MinValue.
        /// </summary>
        public static DateTime ConvertStringToDateTime(DATE_FORMAT_TYPE _format, string QueryedTime)
        {
            DateTime dt;

            dt = new DateTime();
            if (!DateTime.TryParse(QueryedTime, new System.Globalization.CultureInfo("en-GB"), System.Globalization.DateTimeStyles.None, out dt))
                DateTime.TryParse(QueryedTime, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out dt);
            return dt;
        }

        public static string GetDateTimeString(DateTime dt)
        {
            // HH gives a 24-hour clock, so 2 PM renders as 14:00. Seconds are dropped.
            return String.Format("{0:yyyy-MM-dd HH:mm}", dt);
        }

        public static SYSTEM_TIME CalcInitTime(DATE_FORMAT_TYPE _format, string QueryedTime)
        {
            var dt = ConvertStringToDateTime(_format, QueryedTime);
            // One tick is 100 ns, so 300,000,000 ticks is 30 seconds. A query time of 10:00:15
            // therefore becomes 09:59:45 before conversion.
            dt = dt.AddTicks(-300000000);//-30s
            DateTime.SpecifyKind(dt, DateTimeKind.Local);
            // Milliseconds are always zero in the returned SYSTEM_TIME.
            return new SYSTEM_TIME(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0);
        }

        /// <summary>
        /// Same parsing as CalcInitTime, but without the 30-second shift.
        /// </summary>
        public static SYSTEM_TIME CovertSystemTime(string dateTime)
        {
            var dt = ConvertStringToDateTime(DATE_FORMAT_TYPE.DDMMYYYY, dateTime);
            return new SYSTEM_TIME(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0);
        }
    }
}
