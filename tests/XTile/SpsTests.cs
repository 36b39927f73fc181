using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CommonLib;
using XTile;
using Xunit;

namespace Tests.XTile
{
    // A key frame's sequence header gives the picture size the decoder opens with (Decoder
    // PushVideoFrame -> BitReader). The headers here are written bit by bit by the test.
    public class SpsTests
    {
        private class BitWriter
        {
            private readonly List<bool> m_bits = new List<bool>();
            public void U(int nBits, long v) { for (int i = nBits - 1; i >= 0; i--) m_bits.Add(((v >> i) & 1) != 0); }
            public void UE(uint v)
            {
                uint x = v + 1;
                int n = 0;
                while ((x >> (n + 1)) != 0) n++;
                U(n, 0);
                U(n + 1, x);
            }
            /// <summary>RBSP trailing bits, then the bytes with emulation-prevention bytes put in.</summary>
            public byte[] ToNal(params byte[] header)
            {
                m_bits.Add(true);
                while (m_bits.Count % 8 != 0) m_bits.Add(false);
                List<byte> raw = new List<byte>();
                for (int i = 0; i < m_bits.Count; i += 8)
                {
                    int b = 0;
                    for (int j = 0; j < 8; j++) b = (b << 1) | (m_bits[i + j] ? 1 : 0);
                    raw.Add((byte)b);
                }
                List<byte> nal = new List<byte> { 0, 0, 0, 1 };
                nal.AddRange(header);
                int zeros = 0;
                foreach (byte b in raw)
                {
                    if (zeros >= 2 && b <= 3) { nal.Add(3); zeros = 0; }
                    nal.Add(b);
                    zeros = b == 0 ? zeros + 1 : 0;
                }
                return nal.ToArray();
            }
        }

        /// <summary>H.264 High-profile SPS of a 1920x1080 picture: 120x68 macroblocks, 8 rows cropped.</summary>
        private static byte[] H264Sps()
        {
            BitWriter w = new BitWriter();
            w.U(8, 100); w.U(8, 0); w.U(8, 40);         // profile_idc (High), constraints, level 4.0
            w.UE(0);                                     // seq_parameter_set_id
            w.UE(1);                                     // chroma_format_idc 4:2:0
            w.UE(0); w.UE(0); w.U(1, 0);                 // bit depths, qpprime
            w.U(1, 1);                                   // seq_scaling_matrix_present_flag
            w.U(1, 1);                                   //   list 0 present:
            w.UE(16);                                    //   delta_scale -8: next scale 0 ends the list
            for (int i = 1; i < 8; i++) w.U(1, 0);
            w.UE(0);                                     // log2_max_frame_num_minus4
            w.UE(0); w.UE(2);                            // pic_order_cnt_type 0, log2_max_poc_lsb_minus4
            w.UE(4); w.U(1, 0);                          // max_num_ref_frames, gaps
            w.UE(119); w.UE(67);                         // 120 x 68 macroblocks
            w.U(1, 1); w.U(1, 1);                        // frame_mbs_only, direct_8x8
            w.U(1, 1); w.UE(0); w.UE(0); w.UE(0); w.UE(4);   // cropping: bottom 4 (x2 rows)
            w.U(1, 0);                                   // vui_parameters_present_flag
            return w.ToNal(0x67);
        }

        /// <summary>H.265 Main SPS of a 1280x720 picture with 64x64 coding trees.</summary>
        private static byte[] H265Sps()
        {
            BitWriter w = new BitWriter();
            w.U(4, 0); w.U(3, 1); w.U(1, 1);             // vps id, max_sub_layers_minus1 = 1, nesting
            w.U(2, 0); w.U(1, 0); w.U(5, 1);             // general profile: space, tier, Main
            w.U(32, 0x60000000L);                        // compatibility flags
            w.U(4, 0x9); w.U(32, 0); w.U(12, 0);         // source flags, 43 reserved bits, 1 more
            w.U(8, 93);                                  // general_level_idc
            w.U(1, 1); w.U(1, 1);                        // sub layer 0: profile and level present
            for (int i = 1; i < 8; i++) w.U(2, 0);       // reserved for the absent sub layers
            w.U(32, 0); w.U(32, 0); w.U(24, 0);          // sub layer 0 profile (88 bits)
            w.U(8, 90);                                  // sub layer 0 level
            w.UE(0);                                     // sps_seq_parameter_set_id
            w.UE(1);                                     // chroma_format_idc 4:2:0
            w.UE(1280); w.UE(736);                       // coded size
            w.U(1, 1); w.UE(0); w.UE(0); w.UE(0); w.UE(8);   // conformance window: 16 rows off
            w.UE(0); w.UE(0); w.UE(4);                   // bit depths, log2_max_poc_lsb_minus4
            w.U(1, 1);                                   // sub_layer_ordering_info_present
            for (int i = 0; i < 2; i++) { w.UE(4); w.UE(0); w.UE(0); }
            w.UE(0); w.UE(3);                            // min CB 8, CTB 64
            return w.ToNal(0x42, 0x01);
        }

        /// <summary>The frame as the tile hands it to its decoder: the 20-byte head, then the stream.</summary>
        private static int Push(Decoder decoder, byte[] stream)
        {
            FrameHead head = new FrameHead { m_nFrameType = FRAME_TYPE.VIDEO_I_FRAME, m_nDataLength = (uint)stream.Length };
            byte[] chunk = new byte[FrameHead.SIZE + stream.Length];
            GCHandle h = GCHandle.Alloc(chunk, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(head, h.AddrOfPinnedObject(), false);
                Buffer.BlockCopy(stream, 0, chunk, FrameHead.SIZE, stream.Length);
                return decoder.PushVideoFrame(h.AddrOfPinnedObject(), chunk.Length, (int)FRAME_TYPE.VIDEO_I_FRAME, false, false);
            }
            finally
            {
                h.Free();
            }
        }

        [Fact]
        public void H264KeyFrame_OpensTheDecoderAtTheSizeItsSpsGives()
        {
            TileTests.Channels_SystemInfo();
            global::CommonLib.Control.TileStatus status = new global::CommonLib.Control.TileStatus();
            status.m_nVideoCodec = CODEC_TYPE.H264;
            Decoder decoder = new Decoder(status, global::DxLibDirect3D.Format.X8R8G8B8);
            Push(decoder, H264Sps());
            Assert.Equal(1920, decoder.nWidth);
            Assert.Equal(1080, decoder.nHeight);
            Assert.Equal(1, Decoder.g_mb_y_flag);               // the height is cropped
            Assert.Equal(1, Decoder.g_frame_mbs_only_flag);
            decoder.Dispose();
        }

        [Fact]
        public void H265KeyFrame_OpensTheDecoderAtTheSizeItsSpsGives()
        {
            TileTests.Channels_SystemInfo();
            global::CommonLib.Control.TileStatus status = new global::CommonLib.Control.TileStatus();
            status.m_nVideoCodec = CODEC_TYPE.H265;
            Decoder decoder = new Decoder(status, global::DxLibDirect3D.Format.X8R8G8B8);
            Push(decoder, H265Sps());
            Assert.Equal(1280, decoder.nWidth);
            Assert.Equal(720, decoder.nHeight);
            Assert.Equal(128, Decoder.g_pic_unit_size);         // 64x64 coding trees
            decoder.Dispose();
        }

        [Fact]
        public void SpsCutShort_IsRefused()
        {
            byte[] sps = H264Sps();
            byte[] cut = new byte[12];
            Array.Copy(sps, cut, cut.Length);
            GCHandle h = GCHandle.Alloc(cut, GCHandleType.Pinned);
            try
            {
                ushort mbx, mby; byte f1, f2, f3; int p1, p2;
                Assert.Equal(-1, BitReader.get_H264_SPS_Info(h.AddrOfPinnedObject(), cut.Length, out mbx, out mby, out f1, out f2, out f3, out p1, out p2));
            }
            finally
            {
                h.Free();
            }
        }
    }
}
