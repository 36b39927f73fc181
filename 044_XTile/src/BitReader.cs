using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace XTile
{
    /// <summary>
    /// Reads the sequence parameter set (SPS) of an H.264 or H.265 key frame: the coded size in
    /// macroblocks, cropping, field coding and the coding-unit size. A successful read leaves the
    /// picture size in XTile.RECV_WIDTH / RECV_HEIGHT for the decoder to open with.
    /// Return: 1 when an SPS was read, 0 when the frame holds none, -1 when it is cut short.
    /// </summary>
    public class BitReader
    {
        private readonly byte[] m_btData;
        private int m_nBitPos;

        private BitReader(byte[] btRbsp, int nStartBit)
        {
            m_btData = btRbsp;
            m_nBitPos = nStartBit;
        }

        private uint U(int nBits)
        {
            uint v = 0;
            for (int i = 0; i < nBits; i++)
            {
                int nByte = m_nBitPos >> 3;
                if (nByte >= m_btData.Length) throw new IndexOutOfRangeException("SPS cut short");
                v = (v << 1) | (uint)((m_btData[nByte] >> (7 - (m_nBitPos & 7))) & 1);
                m_nBitPos++;
            }
            return v;
        }

        // Exp-Golomb unsigned
        private uint UE()
        {
            int nZeros = 0;
            while (U(1) == 0)
            {
                if (++nZeros > 31) throw new IndexOutOfRangeException("bad exp-Golomb code");
            }
            return nZeros == 0 ? 0 : (uint)((1L << nZeros) - 1 + U(nZeros));
        }

        private int SE()
        {
            uint k = UE();
            return (k & 1) != 0 ? (int)((k + 1) / 2) : -(int)(k / 2);
        }

        /// <summary>
        /// The payload of the first NAL unit of the given type in an Annex-B stream, with the
        /// emulation-prevention bytes (00 00 03) taken out; null when there is none.
        /// </summary>
        private static byte[] FindNal(IntPtr pBuf, int nLength, bool bH265, int nNalType)
        {
            if (pBuf == IntPtr.Zero || nLength < 5) return null;
            byte[] bt = new byte[nLength];
            Marshal.Copy(pBuf, bt, 0, nLength);
            for (int i = 0; i + 3 < nLength; i++)
            {
                if (bt[i] != 0 || bt[i + 1] != 0 || bt[i + 2] != 1) continue;
                int nStart = i + 3;
                int nType = bH265 ? (bt[nStart] >> 1) & 0x3F : bt[nStart] & 0x1F;
                if (nType != nNalType) continue;

                List<byte> rbsp = new List<byte>();
                int nZeros = 0;
                for (int j = nStart; j < nLength; j++)
                {
                    // the next start code ends the unit
                    if (nZeros >= 2 && bt[j] == 1) { if (rbsp.Count >= 2) rbsp.RemoveRange(rbsp.Count - 2, 2); break; }
                    if (nZeros >= 2 && bt[j] == 3) { nZeros = 0; continue; }
                    rbsp.Add(bt[j]);
                    nZeros = bt[j] == 0 ? nZeros + 1 : 0;
                }
                return rbsp.ToArray();
            }
            return null;
        }

        public static int get_H264_SPS_Info(IntPtr pInBuf, int nInLength, out ushort mb_x, out ushort mb_y, out byte sps_mb_y_flag,
            out byte field_pic_flag, out byte frame_mbs_only_flag, out int pic_unit_size_max_flag, out int pic_unit_size_plus128)
        {
            mb_x = mb_y = 0;
            sps_mb_y_flag = field_pic_flag = frame_mbs_only_flag = 0;
            pic_unit_size_max_flag = pic_unit_size_plus128 = 0;

            byte[] sps = FindNal(pInBuf, nInLength, false, 7);
            if (sps == null) return 0;
            try
            {
                BitReader br = new BitReader(sps, 8);           // after the NAL header byte
                uint profile_idc = br.U(8);
                br.U(8);                                        // constraint flags
                br.U(8);                                        // level_idc
                br.UE();                                        // seq_parameter_set_id
                uint chroma_format_idc = 1;
                if (profile_idc == 100 || profile_idc == 110 || profile_idc == 122 || profile_idc == 244 || profile_idc == 44 ||
                    profile_idc == 83 || profile_idc == 86 || profile_idc == 118 || profile_idc == 128 || profile_idc == 138 ||
                    profile_idc == 139 || profile_idc == 134 || profile_idc == 135)
                {
                    chroma_format_idc = br.UE();
                    if (chroma_format_idc == 3) br.U(1);        // separate_colour_plane_flag
                    br.UE();                                    // bit_depth_luma_minus8
                    br.UE();                                    // bit_depth_chroma_minus8
                    br.U(1);                                    // qpprime_y_zero_transform_bypass_flag
                    if (br.U(1) == 1)                           // seq_scaling_matrix_present_flag
                    {
                        int nLists = chroma_format_idc != 3 ? 8 : 12;
                        for (int i = 0; i < nLists; i++)
                        {
                            if (br.U(1) == 0) continue;
                            int nSize = i < 6 ? 16 : 64, last = 8, next = 8;
                            for (int j = 0; j < nSize; j++)
                            {
                                if (next != 0) next = (last + br.SE() + 256) % 256;
                                last = next == 0 ? last : next;
                            }
                        }
                    }
                }
                br.UE();                                        // log2_max_frame_num_minus4
                uint poc_type = br.UE();
                if (poc_type == 0)
                {
                    br.UE();                                    // log2_max_pic_order_cnt_lsb_minus4
                }
                else if (poc_type == 1)
                {
                    br.U(1);
                    br.SE();
                    br.SE();
                    uint n = br.UE();
                    for (uint i = 0; i < n; i++) br.SE();
                }
                br.UE();                                        // max_num_ref_frames
                br.U(1);                                        // gaps_in_frame_num_value_allowed_flag
                uint width_mbs = br.UE() + 1;
                uint height_map_units = br.UE() + 1;
                frame_mbs_only_flag = (byte)br.U(1);
                if (frame_mbs_only_flag == 0) br.U(1);          // mb_adaptive_frame_field_flag
                br.U(1);                                        // direct_8x8_inference_flag
                uint crop_l = 0, crop_r = 0, crop_t = 0, crop_b = 0;
                byte cropping = (byte)br.U(1);
                if (cropping == 1)
                {
                    crop_l = br.UE(); crop_r = br.UE(); crop_t = br.UE(); crop_b = br.UE();
                }

                uint height_mbs = (2u - frame_mbs_only_flag) * height_map_units;
                uint crop_x = chroma_format_idc == 0 || chroma_format_idc == 3 ? 1u : 2u;
                uint crop_y = (chroma_format_idc == 1 ? 2u : 1u) * (2u - frame_mbs_only_flag);

                mb_x = (ushort)width_mbs;
                mb_y = (ushort)height_mbs;
                sps_mb_y_flag = cropping;
                field_pic_flag = (byte)(frame_mbs_only_flag == 0 ? 1 : 0);

                XTile.RECV_WIDTH = (ushort)(width_mbs * 16 - crop_x * (crop_l + crop_r));
                XTile.RECV_HEIGHT = (ushort)(height_mbs * 16 - crop_y * (crop_t + crop_b));
                return 1;
            }
            catch (IndexOutOfRangeException)
            {
                return -1;
            }
        }

        public static int get_H265_SPS_Info(IntPtr pInBuf, int nInLength, out byte sps_mb_y_flag, out int pic_unit_size_max_flag, out int pic_unit_size_plus128)
        {
            sps_mb_y_flag = 0;
            pic_unit_size_max_flag = pic_unit_size_plus128 = 0;

            byte[] sps = FindNal(pInBuf, nInLength, true, 33);
            if (sps == null) return 0;
            try
            {
                BitReader br = new BitReader(sps, 16);          // after the two NAL header bytes
                br.U(4);                                        // sps_video_parameter_set_id
                int max_sub_layers_minus1 = (int)br.U(3);
                br.U(1);                                        // sps_temporal_id_nesting_flag
                // profile_tier_level: general part 88 bits + general_level_idc
                br.U(32); br.U(32); br.U(24); br.U(8);
                bool[] profile_present = new bool[8], level_present = new bool[8];
                for (int i = 0; i < max_sub_layers_minus1; i++)
                {
                    profile_present[i] = br.U(1) == 1;
                    level_present[i] = br.U(1) == 1;
                }
                if (max_sub_layers_minus1 > 0)
                    for (int i = max_sub_layers_minus1; i < 8; i++) br.U(2);
                for (int i = 0; i < max_sub_layers_minus1; i++)
                {
                    if (profile_present[i]) { br.U(32); br.U(32); br.U(24); }
                    if (level_present[i]) br.U(8);
                }
                br.UE();                                        // sps_seq_parameter_set_id
                uint chroma_format_idc = br.UE();
                if (chroma_format_idc == 3) br.U(1);            // separate_colour_plane_flag
                uint width = br.UE();
                uint height = br.UE();
                byte conformance = (byte)br.U(1);
                uint l = 0, r = 0, t = 0, b = 0;
                if (conformance == 1)
                {
                    l = br.UE(); r = br.UE(); t = br.UE(); b = br.UE();
                }
                br.UE();                                        // bit_depth_luma_minus8
                br.UE();                                        // bit_depth_chroma_minus8
                br.UE();                                        // log2_max_pic_order_cnt_lsb_minus4
                bool ordering_all = br.U(1) == 1;
                for (int i = ordering_all ? 0 : max_sub_layers_minus1; i <= max_sub_layers_minus1; i++)
                {
                    br.UE(); br.UE(); br.UE();
                }
                uint log2_min_cb = br.UE() + 3;
                uint log2_ctb = log2_min_cb + br.UE();

                uint sub_w = chroma_format_idc == 1 || chroma_format_idc == 2 ? 2u : 1u;
                uint sub_h = chroma_format_idc == 1 ? 2u : 1u;

                sps_mb_y_flag = conformance;
                // coding-tree size: 64 is the largest unit, 32 and up the large ones
                pic_unit_size_plus128 = log2_ctb >= 5 ? 1 : 0;
                pic_unit_size_max_flag = log2_ctb >= 6 ? 1 : 0;

                XTile.RECV_WIDTH = (ushort)(width - sub_w * (l + r));
                XTile.RECV_HEIGHT = (ushort)(height - sub_h * (t + b));
                return 1;
            }
            catch (IndexOutOfRangeException)
            {
                return -1;
            }
        }
    }
}
