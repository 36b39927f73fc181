using CommonLib;
using CommonLib.Channels.Entities;

namespace CommonMessageForms
{
    public partial class CameraInfoForm
    {
        /// <summary>
        /// Appends the camera's rows (the callers clear the list first): name (Name2 when
        /// bViewName2), description without line breaks, the recorder's model, and from the tile
        /// the live source profile, image size, frame rate and quality caps, video and audio
        /// codecs and whether it has PTZ. What is not known shows " - ".
        /// </summary>
        private void FillInfoList()
        {
            if (CameraInfo == null)
                return;

            string name = m_bViewName2 ? CameraInfo.Name2 : CameraInfo.Name;
            string description = RemoveEnterString(CameraInfo.Description ?? "");
            string model = (DeviceInfo != null && DeviceInfo.NetInfo != null) ? DeviceInfo.NetInfo.m_strModelName : " - ";
            string liveSource = " - ", resolution = " - ", frameRate = " - ", quality = " - ", video = " - ", audio = " - ";
            bool bPtz = CameraInfo.m_nPtzCap != PTZ_CAP_TYPE.NONE;
            if (TileInfo != null)
            {
                liveSource = TileInfo.m_nCurProfile == TileInfo.m_nProfileLow && TileInfo.m_nProfileLow != TileInfo.m_nProfileHigh
                    ? "Low (" + TileInfo.m_nProfileLow + ")" : "High (" + TileInfo.m_nProfileHigh + ")";
                resolution = TileInfo.m_nImgWidth + " x " + TileInfo.m_nImgHeight;
                frameRate = TileInfo.m_nFrameRateCap.ToString();
                quality = TileInfo.m_nQualityCap.ToString();
                video = TileInfo.m_nVideoCodec.ToString();
                audio = TileInfo.m_nAudioCodec.ToString();
                bPtz |= TileInfo.m_nPtzCapV2 != PTZ_CAP_TYPE.NONE;
            }

            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbName, name, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbDescription, description, System.Drawing.Color.Black, true, 153, 83));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbModel, model, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbLiveSource, liveSource, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbResolution, resolution, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbFrameRate, frameRate, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbQuality, quality, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbVideoType, video, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbAudioType, audio, System.Drawing.Color.Black, false, 153, 23));
            DeviceInfoList.Items.Add(new CustomControls.CustomInfoListBoxItem(sbCapability, bPtz ? "O" : "X", System.Drawing.Color.Black, false, 153, 23));
        }
    }
}
