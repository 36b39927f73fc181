using System;

namespace DllMediaMan
{
    /// <summary>
    /// Reads bits most-significant first from a NAL unit or VOL header, skipping the emulation
    /// prevention byte (0x03 after 0x00 0x00) when asked to.
    /// </summary>
    internal class BitReader
    {
        private readonly byte[] m_btData;
        private int m_nBitPos;

        public BitReader(byte[] btData, int nOffset, bool bRemoveEmulation)
        {
            if (!bRemoveEmulation)
            {
                m_btData = new byte[btData.Length - nOffset];
                Buffer.BlockCopy(btData, nOffset, m_btData, 0, m_btData.Length);
                return;
            }

            byte[] rbsp = new byte[btData.Length - nOffset];
            int n = 0, nZeros = 0;
            for (int i = nOffset; i < btData.Length; i++)
            {
                if (nZeros >= 2 && btData[i] == 0x03)
                {
                    nZeros = 0;
                    continue;
                }
                nZeros = (btData[i] == 0) ? nZeros + 1 : 0;
                rbsp[n++] = btData[i];
            }
            Array.Resize(ref rbsp, n);
            m_btData = rbsp;
        }

        public uint U(int nBits)
        {
            uint v = 0;
            for (int i = 0; i < nBits; i++)
            {
                int nByte = m_nBitPos >> 3;
                if (nByte >= m_btData.Length)
                    throw new IndexOutOfRangeException("bit stream too short");
                v = (v << 1) | (uint)((m_btData[nByte] >> (7 - (m_nBitPos & 7))) & 1);
                m_nBitPos++;
            }
            return v;
        }

        public uint UE()
        {
            int nZeros = 0;
            while (U(1) == 0)
                nZeros++;
            return (uint)((1L << nZeros) - 1 + U(nZeros));
        }

        public int SE()
        {
            uint k = UE();
            return ((k & 1) != 0) ? (int)((k + 1) / 2) : -(int)(k / 2);
        }

        public void Skip(int nBits)
        {
            m_nBitPos += nBits;
        }
    }

    /// <summary>
    /// Picture size from an H.264 sequence parameter set (NAL unit type 7, header byte included).
    /// </summary>
    public class H264CodecInfo
    {
        public struct H264Info
        {
            public int profile_idc;
            public int level_idc;
            public int pic_width;
            public int pic_height;
        }

        public static H264Info GetH264CodecInfo(byte[] sps)
        {
            H264Info info = new H264Info();
            BitReader br = new BitReader(sps, 1, true);

            info.profile_idc = (int)br.U(8);
            br.Skip(8);                                 // constraint flags
            info.level_idc = (int)br.U(8);
            br.UE();                                    // seq_parameter_set_id

            uint chroma_format_idc = 1;
            switch (info.profile_idc)
            {
                case 100: case 110: case 122: case 244: case 44:
                case 83: case 86: case 118: case 128: case 138: case 139: case 134: case 135:
                    chroma_format_idc = br.UE();
                    if (chroma_format_idc == 3)
                        br.Skip(1);                     // separate_colour_plane_flag
                    br.UE();                            // bit_depth_luma_minus8
                    br.UE();                            // bit_depth_chroma_minus8
                    br.Skip(1);                         // qpprime_y_zero_transform_bypass_flag
                    if (br.U(1) == 1)                   // seq_scaling_matrix_present_flag
                    {
                        for (int i = 0; i < ((chroma_format_idc != 3) ? 8 : 12); i++)
                        {
                            if (br.U(1) == 0) continue;
                            int nLast = 8, nNext = 8;
                            for (int j = 0; j < ((i < 6) ? 16 : 64); j++)
                            {
                                if (nNext != 0)
                                    nNext = (nLast + br.SE() + 256) % 256;
                                nLast = (nNext == 0) ? nLast : nNext;
                            }
                        }
                    }
                    break;
            }

            br.UE();                                    // log2_max_frame_num_minus4
            uint poc_type = br.UE();
            if (poc_type == 0)
            {
                br.UE();                                // log2_max_pic_order_cnt_lsb_minus4
            }
            else if (poc_type == 1)
            {
                br.Skip(1);
                br.SE();
                br.SE();
                uint nCycle = br.UE();
                for (uint i = 0; i < nCycle; i++)
                    br.SE();
            }
            br.UE();                                    // max_num_ref_frames
            br.Skip(1);                                 // gaps_in_frame_num_value_allowed_flag

            uint width_in_mbs = br.UE() + 1;
            uint height_in_map_units = br.UE() + 1;
            uint frame_mbs_only = br.U(1);
            if (frame_mbs_only == 0)
                br.Skip(1);                             // mb_adaptive_frame_field_flag
            br.Skip(1);                                 // direct_8x8_inference_flag

            uint crop_left = 0, crop_right = 0, crop_top = 0, crop_bottom = 0;
            if (br.U(1) == 1)
            {
                crop_left = br.UE();
                crop_right = br.UE();
                crop_top = br.UE();
                crop_bottom = br.UE();
            }

            uint nSubWidthC = (chroma_format_idc == 1 || chroma_format_idc == 2) ? 2u : 1u;
            uint nSubHeightC = (chroma_format_idc == 1) ? 2u : 1u;
            uint nCropX = (chroma_format_idc == 0) ? 1 : nSubWidthC;
            uint nCropY = ((chroma_format_idc == 0) ? 1 : nSubHeightC) * (2 - frame_mbs_only);

            info.pic_width = (int)(width_in_mbs * 16 - (crop_left + crop_right) * nCropX);
            info.pic_height = (int)((2 - frame_mbs_only) * height_in_map_units * 16 - (crop_top + crop_bottom) * nCropY);
            return info;
        }
    }

    /// <summary>
    /// NAL unit types and picture size from an H.265 sequence parameter set (2-byte NAL header
    /// included).
    /// </summary>
    public class H265CodecInfo
    {
        public enum H265_NAL_UNIT_TYPE
        {
            NAL_VPS = 32,
            NAL_SPS = 33,
            NAL_PPS = 34,
        }

        public struct H265Info
        {
            public uint chroma_format_idc;
            public uint pic_width_in_luma_samples;
            public uint pic_height_in_luma_samples;
        }

        /// <summary>The nal_unit_type field (bits 1..6 of the first header byte).</summary>
        public static int Read_NALUnitHeader(byte[] btHeader)
        {
            return (btHeader[0] >> 1) & 0x3F;
        }

        public static H265Info GetH265CodecInfo(byte[] btNal, H265_NAL_UNIT_TYPE nType)
        {
            H265Info info = new H265Info();
            if (nType != H265_NAL_UNIT_TYPE.NAL_SPS || Read_NALUnitHeader(btNal) != (int)H265_NAL_UNIT_TYPE.NAL_SPS)
                return info;

            BitReader br = new BitReader(btNal, 2, true);
            br.Skip(4);                                 // sps_video_parameter_set_id
            int nMaxSubLayersMinus1 = (int)br.U(3);
            br.Skip(1);                                 // sps_temporal_id_nesting_flag

            // profile_tier_level(1, sps_max_sub_layers_minus1)
            br.Skip(88);                                // general profile space .. constraint flags
            br.Skip(8);                                 // general_level_idc
            bool[] bProfile = new bool[8];
            bool[] bLevel = new bool[8];
            for (int i = 0; i < nMaxSubLayersMinus1; i++)
            {
                bProfile[i] = br.U(1) == 1;
                bLevel[i] = br.U(1) == 1;
            }
            if (nMaxSubLayersMinus1 > 0)
            {
                for (int i = nMaxSubLayersMinus1; i < 8; i++)
                    br.Skip(2);                         // reserved_zero_2bits
            }
            for (int i = 0; i < nMaxSubLayersMinus1; i++)
            {
                if (bProfile[i]) br.Skip(88);
                if (bLevel[i]) br.Skip(8);
            }

            br.UE();                                    // sps_seq_parameter_set_id
            info.chroma_format_idc = br.UE();
            if (info.chroma_format_idc == 3)
                br.Skip(1);                             // separate_colour_plane_flag
            info.pic_width_in_luma_samples = br.UE();
            info.pic_height_in_luma_samples = br.UE();
            return info;
        }
    }

    /// <summary>
    /// Picture size from an MPEG-4 Visual video object layer header; the bytes start right after
    /// the VOL start code (00 00 01 2x).
    /// </summary>
    public class MPEG4CodecInfo
    {
        public struct MPEG4Info
        {
            public int Video_object_type_indication;
            public int Video_object_layer_shape;
            public int Video_object_layer_width;
            public int Video_object_layer_height;
        }

        public static MPEG4Info GetMPEG4CodecInfo(byte[] btVol)
        {
            MPEG4Info info = new MPEG4Info();
            try
            {
                BitReader br = new BitReader(btVol, 0, false);
                br.Skip(1);                             // random_accessible_vol
                info.Video_object_type_indication = (int)br.U(8);
                uint verid = 1;
                if (br.U(1) == 1)                       // is_object_layer_identifier
                {
                    verid = br.U(4);
                    br.Skip(3);
                }
                if (br.U(4) == 15)                      // aspect_ratio_info: extended PAR
                    br.Skip(16);
                if (br.U(1) == 1)                       // vol_control_parameters
                {
                    br.Skip(3);                         // chroma_format, low_delay
                    if (br.U(1) == 1)                   // vbv_parameters
                        br.Skip(79);
                }
                info.Video_object_layer_shape = (int)br.U(2);
                if (info.Video_object_layer_shape == 3 && verid != 1)
                    br.Skip(4);
                br.Skip(1);                             // marker
                uint nResolution = br.U(16);
                br.Skip(1);                             // marker
                if (br.U(1) == 1)                       // fixed_vop_rate
                {
                    int nBits = 1;
                    while ((1u << nBits) < nResolution) nBits++;
                    br.Skip(nBits);
                }
                if (info.Video_object_layer_shape == 0)
                {
                    br.Skip(1);
                    info.Video_object_layer_width = (int)br.U(13);
                    br.Skip(1);
                    info.Video_object_layer_height = (int)br.U(13);
                }
            }
            catch (IndexOutOfRangeException)
            {
                // A cut header leaves the size at 0; the caller keeps its last size.
            }
            return info;
        }
    }

    /// <summary>
    /// Rebuilds the JPEG headers that an RTP/JPEG payload (RFC 2435) leaves out: quantization
    /// tables, frame header, the standard Huffman tables, restart interval and scan header.
    /// </summary>
    public class MJPEGHeader
    {
        static readonly byte[] lum_dc_codelens = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        static readonly byte[] lum_dc_symbols = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        static readonly byte[] lum_ac_codelens = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
        static readonly byte[] lum_ac_symbols = {
            0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07,
            0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08, 0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0,
            0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
            0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49,
            0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69,
            0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
            0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7,
            0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5,
            0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
            0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
            0xf9, 0xfa };
        static readonly byte[] chm_dc_codelens = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
        static readonly byte[] chm_dc_symbols = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        static readonly byte[] chm_ac_codelens = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
        static readonly byte[] chm_ac_symbols = {
            0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21, 0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71,
            0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91, 0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0,
            0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34, 0xe1, 0x25, 0xf1, 0x17, 0x18, 0x19, 0x1a, 0x26,
            0x27, 0x28, 0x29, 0x2a, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48,
            0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68,
            0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87,
            0x88, 0x89, 0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5,
            0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3,
            0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda,
            0xe2, 0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
            0xf9, 0xfa };

        /// <summary>The 24-bit fragment offset of the JPEG header (bytes 1..3 of the payload).</summary>
        public static int GetFragmentOffset(byte[] payload)
        {
            return (payload[1] << 16) | (payload[2] << 8) | payload[3];
        }

        /// <summary>The quantization table bytes that follow the quantization table header.</summary>
        public static byte[] ExtractQtables(byte[] payload, int nStart, int nLength)
        {
            byte[] qTables = new byte[nLength];
            Buffer.BlockCopy(payload, nStart, qTables, 0, nLength);
            return qTables;
        }

        /// <summary>
        /// Writes SOI .. SOS into btCache for a width x height picture and returns its length.
        /// Type 0 (and 64) is 4:2:2, the others 4:2:0; one 64-byte table serves both components.
        /// </summary>
        public static int CreateJPEGHeader(byte[] btCache, int nType, int nWidth, int nHeight, byte[] qTables, int nQTableLength, UInt16 nDri)
        {
            int p = 0;
            btCache[p++] = 0xFF; btCache[p++] = 0xD8;                       // SOI

            p = MakeQuantHeader(btCache, p, qTables, 0, 0);
            p = MakeQuantHeader(btCache, p, qTables, (nQTableLength >= 128) ? 64 : 0, 1);

            if (nDri != 0)
            {
                btCache[p++] = 0xFF; btCache[p++] = 0xDD;                   // DRI
                btCache[p++] = 0x00; btCache[p++] = 4;
                btCache[p++] = (byte)(nDri >> 8); btCache[p++] = (byte)nDri;
            }

            btCache[p++] = 0xFF; btCache[p++] = 0xC0;                       // SOF0
            btCache[p++] = 0; btCache[p++] = 17;
            btCache[p++] = 8;
            btCache[p++] = (byte)(nHeight >> 8); btCache[p++] = (byte)nHeight;
            btCache[p++] = (byte)(nWidth >> 8); btCache[p++] = (byte)nWidth;
            btCache[p++] = 3;
            btCache[p++] = 0; btCache[p++] = (byte)(((nType & 0x3F) == 0) ? 0x21 : 0x22); btCache[p++] = 0;
            btCache[p++] = 1; btCache[p++] = 0x11; btCache[p++] = 1;
            btCache[p++] = 2; btCache[p++] = 0x11; btCache[p++] = 1;

            p = MakeHuffmanHeader(btCache, p, lum_dc_codelens, lum_dc_symbols, 0, 0);
            p = MakeHuffmanHeader(btCache, p, lum_ac_codelens, lum_ac_symbols, 0, 1);
            p = MakeHuffmanHeader(btCache, p, chm_dc_codelens, chm_dc_symbols, 1, 0);
            p = MakeHuffmanHeader(btCache, p, chm_ac_codelens, chm_ac_symbols, 1, 1);

            btCache[p++] = 0xFF; btCache[p++] = 0xDA;                       // SOS
            btCache[p++] = 0; btCache[p++] = 12;
            btCache[p++] = 3;
            btCache[p++] = 0; btCache[p++] = 0;
            btCache[p++] = 1; btCache[p++] = 0x11;
            btCache[p++] = 2; btCache[p++] = 0x11;
            btCache[p++] = 0; btCache[p++] = 63; btCache[p++] = 0;
            return p;
        }

        static int MakeQuantHeader(byte[] btCache, int p, byte[] qTables, int nOffset, int nTableNo)
        {
            btCache[p++] = 0xFF; btCache[p++] = 0xDB;
            btCache[p++] = 0; btCache[p++] = 67;
            btCache[p++] = (byte)nTableNo;
            Buffer.BlockCopy(qTables, nOffset, btCache, p, 64);
            return p + 64;
        }

        static int MakeHuffmanHeader(byte[] btCache, int p, byte[] codelens, byte[] symbols, int nTableNo, int nTableClass)
        {
            btCache[p++] = 0xFF; btCache[p++] = 0xC4;
            int nLen = 3 + codelens.Length + symbols.Length;
            btCache[p++] = (byte)(nLen >> 8); btCache[p++] = (byte)nLen;
            btCache[p++] = (byte)((nTableClass << 4) | nTableNo);
            Buffer.BlockCopy(codelens, 0, btCache, p, codelens.Length);
            p += codelens.Length;
            Buffer.BlockCopy(symbols, 0, btCache, p, symbols.Length);
            return p + symbols.Length;
        }
    }
}
