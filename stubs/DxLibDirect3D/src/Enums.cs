// Stand-in for the enums of the maker's Direct3D 9 / D3DX wrapper (DxLibDirect3D). Values follow
// the public Direct3D 9 headers; where the callers spell a member two ways (Discard / DISCARD,
// Managed / D3DPOOL_MANAGED, ...) both names carry the same value.
using System;

namespace DxLibDirect3D
{
    public enum ResultCode
    {
        S_OK = 0,
        OK = S_OK,
        E_NG = unchecked((int)0x80004005),
        D3DERR_DEVICELOST = unchecked((int)0x88760868),
        DEVICE_LOST = D3DERR_DEVICELOST,
        D3DERR_DEVICENOTRESET = unchecked((int)0x88760869),
        DEVICE_NOT_AVAILABLE = unchecked((int)0x8876086A),
        D3DERR_INVALIDCALL = unchecked((int)0x8876086C),
        INVALID_CALL = D3DERR_INVALIDCALL,
    }

    public enum Format
    {
        R8G8B8 = 20,
        A8R8G8B8 = 21,
        D3DFMT_A8R8G8B8 = A8R8G8B8,
        X8R8G8B8 = 22,
        R5G6B5 = 23,
        X1R5G5B5 = 24,
        D16 = 80,
    }

    public enum Pool
    {
        Default = 0,
        D3DPOOL_DEFAULT = Default,
        Managed = 1,
        SystemMemory = 2,
    }

    [Flags]
    public enum Usage
    {
        None = 0,
        RenderTarget = 0x1,
        D3DUSAGE_DYNAMIC = 0x200,
    }

    [Flags]
    public enum LockFlags
    {
        Discard = 0x2000,
        DISCARD = Discard,
    }

    [Flags]
    public enum ClearFlags
    {
        Target = 0x1,
        ZBuffer = 0x2,
    }

    public enum MultiSampleTypes
    {
        None = 0,
    }

    [Flags]
    public enum VertexFormat
    {
        Position = 0x002,
        D3DFVF_XYZ_TEX1 = 0x102,
        PositionedTexturedNormaled = 0x112,
        POSITIONEDTEXTUREDNORMALED = PositionedTexturedNormaled,
    }

    public enum RenderStateType
    {
        ZEnable = 7,
        FillMode = 8,
        ALPHATESTENABLE = 15,
        SourceBlend = 19,
        DestinationBlend = 20,
        CULLMODE = 22,
        AlphaBlendEnable = 27,
        ALPHABLENDENABLE = AlphaBlendEnable,
        Lighting = 137,
        Ambient = 139,
        AMBIENT = Ambient,
        DiffuseMaterialSource = 145,
    }

    public enum TextureStageStateType
    {
        ColorOperation = 1,
        COLOROP = ColorOperation,
        AlphaOperation = 4,
        ALPHAARG2 = 6,
        TexCoordIndex = 11,
        TEXCOORDINDEX = TexCoordIndex,
    }

    public enum SamplerStateType
    {
        MAGFILTER = 5,
        MINFILTER = 6,
    }

    public enum TextureOperation
    {
        BlendCurrentAlpha = 16,
    }

    public enum Blend
    {
        SourceAlpha = 5,
        InverseSourceAlpha = 6,
    }

    public enum D3DBlend
    {
        SourceAlpha = 5,
        InvSourceAlpha = 6,
    }

    [Flags]
    public enum SpriteFlags
    {
        ObjectSpace = 0x4,
        BILLBOARD = 0x8,
        AlphaBlend = 0x10,
        ALPHABLEND = AlphaBlend,
        SortTexture = 0x40,
        SortDepthBackToFront = 0x100,
        AddressClamp = 0x1000,
    }

    public enum LightType
    {
        Directional = 3,
        DIRECTIONAL = Directional,
        LightDirectional = Directional,
    }

    [Flags]
    public enum MeshFlags
    {
        Managed = 0x220,
    }

    public enum FontWeight
    {
        SemiBold = 600,
        DemiBold = SemiBold,
    }

    public enum CharacterSet
    {
        Default = 1,
    }

    public enum Precision
    {
        Default = 0,
    }

    public enum FontQuality
    {
        Default = 0,
    }

    public enum PitchAndFamily
    {
        Default = 0,
        DefaultPitch = Default,
    }

    /// <summary>D3D texture filter and texture-stage operation values, named as the SDK names them.</summary>
    public static class DxSDK
    {
        public enum TEXF
        {
            NONE = 0,
            LINEAR = 2,
        }

        public enum TEXOP
        {
            MODULATE2X = 5,
            ADDSIGNED = 8,
            MODULATEINVALPHA_ADDCOLOR = 20,
        }
    }
}
