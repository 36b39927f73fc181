using System.Runtime.InteropServices;

namespace XTile
{
    /// <summary>
    /// One image handed to FilterLib's fisheye dewarping (Fisheye_SetInputParams /
    /// Fisheye_SetOutputParams); marshalled with StructureToPtr, so the field order is its layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Fisheye_Buffer
    {
        public uint width;
        public uint height;
        public int ch;
        public FisheyeColorFormat colorFormat;
        public byte* data;
    }

    /// <summary>
    /// One image handed to FilterLib's panomorph engine (IMV_SetVideoParams): the frame size, the
    /// part of it in use and its pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct IMV_Buffer
    {
        public uint frameX;
        public uint frameY;
        public uint width;
        public uint height;
        public uint frameWidth;
        public uint frameHeight;
        public void* data;
    }

    /// <summary>Where the panomorph camera hangs (IMV_SetVideoParams / IMV_SetCameraPosition).</summary>
    public enum eCameraPos
    {
        E_CAM_POS_CEIL = 0,
        E_CAM_POS_WALL = 1,
        E_CAM_POS_SIDE = 2,
    }

    /// <summary>Image format of the panomorph input.</summary>
    public enum eImageFormat
    {
        E_IMAGE_PAN360 = 0,
    }

    /// <summary>How IMV_SetPosition reads pan, tilt and zoom: absolute angles or a change.</summary>
    public enum eCoordType
    {
        E_COORD_ANGLE = 0,
        E_COORD_CHANGE = 1,
    }
}
