/*
 * Receives RTP packets from a UDP multicast group, puts video packets back in RTP sequence order,
 * and rebuilds whole frames whenever a packet with the marker bit set is in place. OnReceived is
 * the entry point. It reads the sequence number, marker and payload type from the 12-byte RTP
 * header and queues packets in m_RtpPackets. Packets that arrive ahead of the expected sequence
 * number wait in m_lstReorderingBuffer. On a marker it picks one of the Make*Frame builders by
 * payload type. Each builder drains the shared queue under its lock and turns every payload into
 * start-code-delimited or JPEG bytes with the Extract* helpers. Finished frames go into a MediaObj
 * and out through D_OnMedia. State carried between calls includes m_bFrameDrop, m_bSpS, the last
 * known width and height, and the growing FRAME_BUFFER_SIZE. An optional child instance on a
 * second port handles audio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using NetworkLib;
using CommonLib;
using IManager = CommonLib.IManager;
using Newtonsoft.Json.Linq;

namespace DllMediaMan
{
    /// <summary>
    /// Muticast Session Class
    /// RTP/RTSP 프로토콜 이용한 UDP 세션
    /// </summary>
    internal class MulticastSession : BaseSession
    {
        /// <summary>
        /// Counts marker packets that arrived while out of order; when it reaches 2, OnReceived
        /// abandons the gap and resynchronises.
        /// </summary>
        private int m_nMarkerCount;
        /// <summary>
        /// Holds video packets whose sequence number is ahead of m_nNextExpectedSeqNo. They are
        /// moved into m_RtpPackets one by one once the missing number arrives, or discarded on
        /// resync.
        /// </summary>
        private List<RecvPacket> m_lstReorderingBuffer = new List<RecvPacket>(); // reording을 위한 버퍼
        
        /// <summary>
        /// Stamped into each built frame's m_nSequence and incremented once per frame, even for
        /// frames that are not delivered. A resync adds 2 more on top.
        /// </summary>
        private ushort m_nVideoSequence;

        // Clinet Server 구별 위한 Media ID 및 profile 추가
        private UInt32 m_nProfile;
        private UInt32 m_nMediaID;

        // 프레임 Drop 여부
        private bool m_bFrameDrop = true;

        // Frame 합치기 관련 Deligate
        IManager.DeleOnMedia D_OnMedia;
        /// <summary>
        /// Invoked by OnConnected and OnDisConnected when set; while null, those callbacks do
        /// nothing.
        /// </summary>
        DeleOnConnected D_OnConnected;
        DeleOnDisConnected D_OnDisConnected;

        // Queue에 저장 후 frame make
        private Queue m_RtpPackets = new Queue();

        // RTSP 지원 Chipset 별 추가로 PayLoadType 지원
        readonly int H264_PAYLOAD_TYPE = 98;
        /// <summary>
        /// Compared with the 7-bit payload type in OnReceived. Payload type 98 packets go through
        /// the H.264 path, which checks the first payload to decide between H.264 and H.265.
        /// </summary>
        readonly int MJPEG_PAYLOAD_TYPE = 26;
        readonly int MPEG4_PAYLOAD_TYPE = 96;

        /// <summary>
        /// Audio payload types. Every packet with one of these goes to the audio path.
        /// MakeAudioFrame maps 0 to 8 bits and 97, 99, 100 and 101 to 4, 2, 3 and 5 bits.
        /// </summary>
        readonly int G711_PAYLOAD_TYPE = 0;
        readonly int G726_PAYLOAD_TYPE1 = 97;
        readonly int G726_PAYLOAD_TYPE2 = 99;
        readonly int G726_PAYLOAD_TYPE3 = 100;
        readonly int G726_PAYLOAD_TYPE4 = 101;

        // 패킷 이상으로 해상도 값이 0으로 넘어오는경우 사용
        int m_nHeight = 0;
        /// <summary>
        /// Last resolution parsed from a parameter set. It is kept across frames and stamped into
        /// every H.264, H.265 and MPEG-4 frame until a new parse replaces it.
        /// </summary>
        int m_nWidth = 0;

        // Frame 만들 버퍼 사이즈 동적확장
        int FRAME_BUFFER_SIZE = 10000;

        // H265 비트스트림 상수값
        int AGGREGATION_PACKET = 48;
        /// <summary>
        /// Compared with the H.265 NAL type, which ExtractH265NALUnit takes as (payload[0] &amp;
        /// 0x7E) &gt;&gt; 1. Offsets 4 and 5 locate the first aggregated unit's own 2-byte NAL
        /// header, which comes after the 2-byte payload header and the 2-byte size.
        /// </summary>
        int SINGLE_PACKET = 1;
        int H265_FRAGMENT_PACKET = 49;
        int AGGREGATION_PACKET_SIZE_POSITION_BIT1 = 4;
        int AGGREGATION_PACKET_SIZE_POSITION_BIT2 = 5;

        // H264 비트스트림 상수값
        int H264_CODED_SLICE_OF_A_NON_IDR_PICTURE = 1;
        int H264_FRAGMENT_A_UNIT = 28; // Client stap실패로 fragment형태로...
        /// <summary>
        /// These H.264 values are compared with the low five bits (byte &amp; 0x1F) of a NAL or FU
        /// indicator byte.
        /// </summary>
        int H264_SUPPLEMENTAL_ENHANCEMENT_INFORMATION = 6;
        int H264_SEQUENCE_PARAMETER_SET = 7;
        int H264_PICTURE_PARAMETER_SET = 8;
        /// <summary>
        /// Set when ExtractH264NALUnit passes an SPS and cleared at the end of every MakeH264Frame.
        /// While it is set, FU-A start fragments get a 3-byte start code instead of the 4-byte one.
        /// </summary>
        private bool m_bSpS;

        /// <summary>
        /// Sequence number of the next in-order video packet. As a ushort, nSeqNum + 1 wraps from
        /// 65535 to 0.
        /// </summary>
        private ushort m_nNextExpectedSeqNo = 0;
        /// <summary>
        /// The first video packet seeds m_nNextExpectedSeqNo and is queued without any order check.
        /// </summary>
        private bool m_bHaveSeenFirstPacket = false;

        // Audio
        BaseSession m_AudioSession = null;

        /// <summary>
        /// Marker of the current packet. It is also set when a buffered packet drained into the
        /// queue carries the marker, so that packet's arrival triggers frame building.
        /// </summary>
        private bool m_bMarker;

        /// <summary>
        /// Used only to pass the same identifiers to the audio child created in SetAudioSession.
        /// </summary>
        private Guid m_MgUuid = Guid.Empty;
        private Guid m_CamUuid = Guid.Empty;

        /// <summary>
        /// ================================================================
        ///  RTSP UDP Streaming Create, Destroy
        /// ================================================================
        /// </summary>
        public MulticastSession(Guid mg_uuid, Guid cam_uuid, UInt32 nProfile, UInt32 nMediaID, string strAddress, ushort nPort, IManager.DeleOnMedia _OnMedia)
        {
            // Key combines this session type with the camera UUID and profile.
            m_nSessType = (UInt16)STREAM_TYPE.STREAM_RTSP_UDP_UNICAST;
            m_nPtclType = PROTOCOL_TYPE.UDP;

            m_MgUuid = mg_uuid;
            m_CamUuid = cam_uuid;
            m_nProfile = nProfile;
            m_nMediaID = nMediaID;

            D_OnMedia = _OnMedia;
            // Joining comes last, after the callback and identifiers that OnReceived uses are
            // already stored.
            AddMulticastMembership(strAddress, nPort);
        }

        ~MulticastSession()
        {

        }

        /// <summary>
        /// Disposes the audio child first, then lets the base class release this session's own
        /// socket state.
        /// </summary>
        public override void Dispose()
        {
            if (m_AudioSession != null)
            {
                m_AudioSession.Dispose();
                m_AudioSession = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Replaces any existing audio child, and a port of 0 leaves none. The child copies this
        /// session's UUIDs, profile, media id, address and D_OnMedia, so its audio frames reach the
        /// same callback with the same camera UUID and media id.
        /// </summary>
        public void SetAudioSession(ushort nPort)
        {
            //기존 Audio 세션이 있다면 날림
            if (m_AudioSession != null)
            {
                m_AudioSession.Dispose();
                m_AudioSession = null;
            }

            if (nPort != 0)
                m_AudioSession = new MulticastSession(m_MgUuid, m_CamUuid, m_nProfile, m_nMediaID, this.strAddress, nPort, D_OnMedia);
        }

        // Payload type 추출
        public int ExtractPayLoadType(byte[] rtpPacket)
        {
            // The low 7 bits of RTP byte 1 hold the payload type; for example, 0xE2 & 0x7F = 0x62
            // = 98.
            return rtpPacket[1] & 0x7f;
        }

        public bool ExtractMarkerBit(byte[] rtpPacket)
        {
            // The high bit of RTP byte 1 is the marker; 0xE2 gives true, 0x62 gives false.
            if ((rtpPacket[1] & 0x80) == 0x80)
                return true;
            return false;
        }

        public uint ExtractTimeStamp(byte[] retPacket)
        {
            uint nTimeStamp = 0;
            // RTP bytes 4 to 7 form a big-endian timestamp; for example, 00 01 5F 90 is 90000,
            // which the builders divide by 90 to get 1000.
            nTimeStamp = ((uint)retPacket[4]) << 24;
            nTimeStamp |= ((uint)retPacket[5]) << 16;
            nTimeStamp |= ((uint)retPacket[6]) << 8;
            nTimeStamp |= ((uint)retPacket[7]);
            return nTimeStamp;
        }

        /// <summary>
        /// For an FU-A payload (indicator type 28) the real NAL type sits in the FU header,
        /// payload[1]; otherwise it is payload[0]. For example, 0x7C 0x85 gives 0x85 &amp; 31 = 5,
        /// so IFRAME is returned. Type 1 gives PFRAME and every other type gives UNKNOWN_FRAME.
        /// </summary>
        public FRAME_TYPE ExtractFrameType(byte[] payload)
        {
            int byte2 = payload[0];
            int byte1 = ((byte2 & 31) == H264_FRAGMENT_A_UNIT) ? payload[1] : payload[0];
            int byte5 = byte1 & 31;

            if (byte5 == 5)  // 5 = I-frame, 1 = P-frame
            {
                return FRAME_TYPE.IFRAME;
            }
            else if (byte5 == 1)
            {
                return FRAME_TYPE.PFRAME;
            }

            return FRAME_TYPE.UNKNOWN_FRAME;
        }

        /// <summary>
        /// Turns one H.265 RTP payload into start-code-delimited bytes in frame and returns the NAL
        /// type that MakeH265Frame uses for the frame type. For example, first byte 0x62 gives
        /// (0x62 &amp; 0x7E) &gt;&gt; 1 = 49, a fragment. nStartBit and nEndBit are written only
        /// for fragments, and width and height only when an aggregation starts with type 32. frame
        /// comes back null for start fragments of types other than 19 and 1, and for NAL types
        /// outside 1, 48 and 49.
        /// </summary>
        public int ExtractH265NALUnit(byte[] payload, ref byte[] frame, ref int nStartBit, ref int nEndBit, ref int nWidth, ref int nHeight)
        {
            int nH265Type = 0;
            byte[] start = new byte[4] { 0x00, 0x00, 0x00, 0x01 };
            byte[] frame_body = null;

            int byte1 = payload[0];
            int nH265_NALUnit_Type = ((byte1 & 0x7E) >> 1);

            int byte2 = payload[1];

            // Three bytes are the 2-byte payload header plus the 1-byte FU header that fragments
            // carry before their data.
            int nPtr = 3;

            // A single unit is emitted whole, including its own 2-byte NAL header, behind a 4-byte
            // start code.
            if (nH265_NALUnit_Type == SINGLE_PACKET)
            {
                nH265Type = nH265_NALUnit_Type;
                frame_body = new byte[payload.Length + start.Length];

                Buffer.BlockCopy(start, 0, frame_body, 0, start.Length);
                Buffer.BlockCopy(payload, 0, frame_body, start.Length, payload.Length);
            }
            else if (nH265_NALUnit_Type == AGGREGATION_PACKET)
            {
                ////////////////////////////////////////////////////////////////////////////////////////////////////
                //FU(48) - AP(Aggregation Packet) : Size정보가 먼저오고 VPS)->SPS)->PPS)순으로 오기 때문에
                //첫번째 Unit(VPS)의 Size정보를 비트로 조합하여 첫번째 유닛(VPS)의 타입을 확인
                int nNaluType = H265CodecInfo.Read_NALUnitHeader(new byte[2]
                {    payload[AGGREGATION_PACKET_SIZE_POSITION_BIT1],
                        payload[AGGREGATION_PACKET_SIZE_POSITION_BIT2],
                });
                nH265Type = nNaluType;    
                if (nNaluType == 32)
                {
                    // Layout after the 2-byte payload header is repeated pairs of a 2-byte size
                    // and a unit. Each of four units swaps a 2-byte size for a 4-byte start code
                    // (+8), and the payload header is dropped (-2), so +6 would be enough; the +8
                    // slack is trimmed at the end. For units of 24, 40, 7 and 10 bytes, the
                    // payload is 91 bytes, the buffer 99, and the trimmed result 97.
                    int offset_start = 0;
                    int offset_size = 0;
                    // The first unit's length is read big-endian from bytes 2 and 3, and its data
                    // starts at payload offset 4.
                    offset_size = payload[2] << 8;
                    offset_size |= payload[3];

                    frame_body = new byte[payload.Length + (4 * 2)]; //NAL Unit Size + Real Length * VPS(0x40)->SPS(0x42)->PPS(0x44) 
                    Buffer.BlockCopy(start, 0, frame_body, 0, start.Length);
                    Buffer.BlockCopy(payload, 4, frame_body, start.Length, offset_size);
                    
                    // Offset 시작점으로 이동
                    offset_start = offset_size + start.Length;

                    // Next Unit으로 이동
                    int size_start = offset_size + start.Length;

                    // SPS Unit Size
                    int sps_size = payload[size_start++] << 8;
                    // size_start and offset_start both begin at offset_size + 4. The first unit's
                    // data starts at payload offset 4 and its output also starts after a 4-byte
                    // start code, so one sum serves as both the payload read position and the
                    // output write position.
                    sps_size |= payload[size_start++];

                    Buffer.BlockCopy(start, 0, frame_body, offset_start, start.Length);
                    offset_start += start.Length;

                    Buffer.BlockCopy(payload, size_start, frame_body, offset_start, sps_size);

                    ////////////////////////////////////////////////////////////////////////////////////////////////////
                    //SPS에서 해상도 추출
                    byte[] sps = new byte[sps_size];
                    // Only this second unit is handed to H265CodecInfo for the luma width and
                    // height. MakeH265Frame keeps them only when both are nonzero.
                    Buffer.BlockCopy(payload, size_start, sps, 0, sps_size);

                    H265CodecInfo.H265Info info = H265CodecInfo.GetH265CodecInfo(sps, H265CodecInfo.H265_NAL_UNIT_TYPE.NAL_SPS);

                    nWidth = (int)info.pic_width_in_luma_samples;
                    nHeight = (int)info.pic_height_in_luma_samples;
                    ////////////////////////////////////////////////////////////////////////////////////////////////////
                    // Next Unit으로 이동
                    size_start += sps_size;
                    offset_start += sps_size;

                    // PPS Unit Size
                    int pps_size = payload[size_start++] << 8;
                    pps_size |= payload[size_start++];

                    Buffer.BlockCopy(start, 0, frame_body, offset_start, start.Length);
                    offset_start += start.Length;

                    Buffer.BlockCopy(payload, size_start, frame_body, offset_start, pps_size);
                    offset_start += pps_size;

                    // Next Unit으로 이동
                    size_start += pps_size;

                    // 마지막 Unit Size
                    int last_size = payload[size_start++] << 8;
                    // Only four units are read. Bytes after the fourth unit are not copied.
                    last_size |= payload[size_start++];

                    Buffer.BlockCopy(start, 0, frame_body, offset_start, start.Length);
                    offset_start += start.Length;

                    Buffer.BlockCopy(payload, size_start, frame_body, offset_start, last_size);
                    offset_start += last_size;

                    // 이전 버퍼 복사시 버퍼가 늘어나는 현상 방지
                    if (frame_body.Length > offset_start)
                    {
                        // Cuts the buffer to the bytes actually written, removing the allocation
                        // slack.
                        Array.Resize<byte>(ref frame_body, offset_start);
                    }
                }
                else
                {
                    // Any other aggregation is reported as type 1. Each unit is copied out behind
                    // its own start code, reading from index 2, just past the payload header. For
                    // example, [00 05]+5 bytes followed by [00 03]+3 bytes yields pieces of 9 and
                    // 7 bytes, joined into 16.
                    nH265Type = SINGLE_PACKET;
                    List<byte[]> tmpBuff = new List<byte[]>();

                    int nUnitSize = 0;
                    int i = 2;
                    while (i < payload.Length)
                    {
                        nUnitSize = payload[i++] << 8;
                        nUnitSize |= payload[i++];

                        byte[] buff = new byte[nUnitSize + 4];

                        Buffer.BlockCopy(start, 0, buff, 0, start.Length);
                        Buffer.BlockCopy(payload, i, buff, start.Length, nUnitSize);

                        i += nUnitSize;
                        tmpBuff.Add(buff);
                    }

                    // Joins the pieces by growing frame_body by each piece's length and copying
                    // that piece onto the new tail.
                    int nPos = 0;
                    foreach (byte[] xx in tmpBuff)
                    {
                        nPos += xx.Length;
                        if (frame_body == null)
                        {
                            frame_body = (byte[])xx.Clone();
                        }
                        else
                        {
                            Array.Resize<byte>(ref frame_body, nPos);
                            Buffer.BlockCopy(xx, 0, frame_body, nPos - xx.Length, xx.Length);
                        }
                    }
                }
            }
            else if (nH265_NALUnit_Type == H265_FRAGMENT_PACKET)  // FU(49) - Fragmentation Packet
            {
                // The FU header is payload[2]: 0x80 is the start flag, 0x40 the end flag, and the
                // low six bits are the fragmented unit's type.
                nStartBit = payload[2] & 0x80;
                nEndBit = payload[2] & 0x40;

                int nFU = payload[2] & 0x3F;

                nH265Type = nFU;

                // Only a start fragment gets a start code and a rebuilt 2-byte NAL header. Later
                // fragments contribute just their data after the 3-byte prefix, so appended in
                // order they continue the same NAL unit.
                if (nStartBit == 0x80)
                {
                    int nAdd = 2;

                    if (nFU == 19) //IDR : IDR_W_RADL(19), NAL Unit type 16 ~ 21 (X)
                    {
                        nPtr = 3;
                        byte[] n265_IDR = new byte[] { 0x26, 0x01 };
                        // Size is payload.Length + (4 - 3) + 2, which is 4 start-code bytes, 2
                        // header bytes and payload.Length - 3 data bytes. A 1000-byte payload
                        // gives 1003.
                        frame_body = new byte[payload.Length + (start.Length - nPtr) + nAdd];

                        Buffer.BlockCopy(start, 0, frame_body, 0, start.Length);
                        // 0x26 >> 1 is 19, the same type that selected this branch.
                        Buffer.BlockCopy(n265_IDR, 0, frame_body, start.Length, n265_IDR.Length);
                        Buffer.BlockCopy(payload, nPtr, frame_body, start.Length + n265_IDR.Length, (payload.Length - nPtr));
                    }
                    else if (nFU == 1) //PFrame : TRAIN N(1)
                    {
                        nPtr = 3;
                        byte[] n265_IDR = new byte[] { 0x02, 0x01 };

                        frame_body = new byte[payload.Length + (start.Length - nPtr) + nAdd];

                        Buffer.BlockCopy(start, 0, frame_body, 0, start.Length);
                        // 0x02 >> 1 is 1, the same type that selected this branch.
                        Buffer.BlockCopy(n265_IDR, 0, frame_body, start.Length, n265_IDR.Length);
                        Buffer.BlockCopy(payload, nPtr, frame_body, start.Length + n265_IDR.Length, (payload.Length - nPtr));
                    }
                }
                else
                {
                    // Middle and end fragments drop the 3-byte payload and FU headers.
                    nPtr = 3;
                    frame_body = new byte[payload.Length - nPtr];
                    Buffer.BlockCopy(payload, nPtr, frame_body, 0, frame_body.Length);
                }
            }

            frame = frame_body;
            return nH265Type;
        }

        /// <summary>
        /// Called once per frame on the first queued payload of payload type 98 to choose between
        /// MakeH264Frame and MakeH265Frame. H.264 types 1, 7, 8 and 28 are checked first. For
        /// example, an H.265 fragment starting with 0x62 has low bits 2, which is not in that set,
        /// and then (0x62 &amp; 0x7E) &gt;&gt; 1 = 49 gives false. A first byte of 0x65 has low
        /// bits 5, and its H.265 reading of 50 matches none of 1, 48 and 49, so it gives true.
        /// </summary>
        public bool IsH264Codec(byte[] payload)
        {
            int nNalUnitType = (payload[0] & 0x1F);
            if (nNalUnitType == H264_CODED_SLICE_OF_A_NON_IDR_PICTURE || nNalUnitType == H264_SEQUENCE_PARAMETER_SET || nNalUnitType == H264_PICTURE_PARAMETER_SET || nNalUnitType == H264_FRAGMENT_A_UNIT)
            {
                return true;
            }

            //H265일때 false 반환
            nNalUnitType = (byte)((payload[0] & 0x7E) >> 1);
            if (nNalUnitType == SINGLE_PACKET || nNalUnitType == AGGREGATION_PACKET || nNalUnitType == H265_FRAGMENT_PACKET)
            {
                //H265일때 false 반환
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns one H.264 RTP payload into start-code-delimited bytes. The test ORs the high three
        /// bits of the indicator byte with the low five bits of byte 1 and accepts 0x65, 0x61, 0x25
        /// and 0x21. Bit 0x80 of byte 1 marks the FU start. An SPS gets a 4-byte start code and
        /// sets m_bSpS, while a PPS or SEI gets a 3-byte one. Any other payload is returned
        /// unchanged, without a start code.
        /// </summary>
        public byte[] ExtractH264NALUnit(byte[] payload)
        {
            byte[] start = new byte[4] { 0x00, 0x00, 0x00, 0x01 };

            byte[] frame_body = null;

            int byte1 = payload[0];
            int byte2 = payload[1];

            int payload_head = (byte1 & 0xE0);
            int nal_unit_type = (byte2 & 0x1F);

            int nFragmentEndBit = (byte2 & 0x80);

            int StartByte = payload[1];

            int Stap_A_or_NALU = (payload[0] & 0x1F);

            if (((payload_head | nal_unit_type) == 0x65) || ((payload_head | nal_unit_type) == 0x61) || ((payload_head | nal_unit_type) == 0x21) || ((payload_head | nal_unit_type) == 0x25))
            {
                // For example, indicator 0x7C and FU header 0x85 give 0x60 | 5 = 0x65. Bytes from
                // index 1 are copied behind the start code, and the copied FU header byte is then
                // overwritten with 0x65, which rebuilds the NAL header.
                if (nFragmentEndBit == 0x80)
                {
                    if (m_bSpS)
                    {
                        byte[] start2 = new byte[3] { 0x00, 0x00, 0x01 };
                        frame_body = new byte[start2.Length + (payload.Length - 1)];
                        Buffer.BlockCopy(start2, 0, frame_body, 0, start2.Length);
                        Buffer.BlockCopy(payload, 1, frame_body, start2.Length, (payload.Length - 1));
                        frame_body[3] = (byte)(payload_head | nal_unit_type);
                    }
                    else
                    {
                        frame_body = new byte[start.Length + (payload.Length - 1)];
                        Buffer.BlockCopy(start, 0, frame_body, 0, start.Length);
                        Buffer.BlockCopy(payload, 1, frame_body, start.Length, (payload.Length - 1));
                        frame_body[4] = (byte)(payload_head | nal_unit_type);
                    }
                    return frame_body;
                }
                else
                {
                    // Non-start fragments drop the indicator and FU header, so they continue the
                    // unit begun by the start fragment.
                    frame_body = new byte[payload.Length - 2];
                    Buffer.BlockCopy(payload, 2, frame_body, 0, payload.Length - 2);
                    return frame_body;
                }
            }
            else if (Stap_A_or_NALU == H264_SEQUENCE_PARAMETER_SET)
            {                
                m_bSpS = true;
                frame_body = new byte[start.Length + payload.Length];
                Buffer.BlockCopy(start, 0, frame_body, 0, start.Length);
                Buffer.BlockCopy(payload, 0, frame_body, start.Length, payload.Length);
                return frame_body;
            }
            else if (Stap_A_or_NALU == H264_PICTURE_PARAMETER_SET || Stap_A_or_NALU == H264_SUPPLEMENTAL_ENHANCEMENT_INFORMATION)
            {
                byte[] start2 = new byte[3] { 0x00, 0x00, 0x01 };
                frame_body = new byte[start2.Length + payload.Length];
                Buffer.BlockCopy(start2, 0, frame_body, 0, start2.Length);
                Buffer.BlockCopy(payload, 0, frame_body, start2.Length, payload.Length);
                return frame_body;
            }

            return payload;
        }

        /// <summary>
        /// Drops the first 12 bytes of the buffer, the fixed RTP header, and copies RecvLength - 12
        /// bytes. A received length under 12 makes the array size negative and throws, and
        /// OnReceived's catch swallows it.
        /// </summary>
        public byte[] GetPayLoad(RecvPacket packet)
        {
            int packetLength = packet.RecvLength;
            byte[] ret = new byte[packetLength - 12];

            System.Buffer.BlockCopy(packet.Buffer, 12, ret, 0, packetLength - 12);
            return ret;
        }

        /// <summary>
        /// Reads the 8-byte RTP/JPEG main header: type at 4, Q at 5, and width and height divided
        /// by 8 at 6 and 7. A type of 64 or more adds a 4-byte restart header at 8 to 11, which
        /// moves the quantisation-table header and its length field from 8 to 11 over to 12 to 15.
        /// Only the fragment at offset 0 gets a full JPEG header. Later fragments have their fixed
        /// headers stripped so that they append as scan data.
        /// </summary>
        public byte[] ExtractJPEGPayLoad(byte[] payload)
        {
            byte[] byteData = null;

            int type = payload[4];              //Jpeg Type
            int q = payload[5];                 //scale
            int width = payload[6] << 3;
            int height = payload[7] << 3;

            byte[] qTables = null;
            int length = 0;
            byte[] word = new byte[4];
            UInt16 restartInterval = 0;

            if (type < 64)
            {
                //Restart marker
                int byte8 = payload[8];
                int byte9 = payload[9];
                length = payload[10] << 8;
                length |= payload[11];
            }
            else
            {
                //Restart marker
                word[0] = payload[9];
                word[1] = payload[8];
                restartInterval = (UInt16)BitConverter.ToInt32(word, 0);
         
                int byte12 = payload[12];
                int byte13 = payload[13];
                length = payload[14] << 8;
                length |= payload[15];
            }

            if (MJPEGHeader.GetFragmentOffset(payload) == 0)
            {
                int qTableLength = 0;
                int jpgHeaderStartPos = 0;
                int start = 0;

                byte[] cache = new byte[1024];

                if (type < 64)
                {
                    jpgHeaderStartPos = 12;
                }
                else
                {
                    jpgHeaderStartPos = 16;
                }
                qTables = MJPEGHeader.ExtractQtables(payload, jpgHeaderStartPos, length);

                qTableLength = qTables.Length;
                int totalLen = MJPEGHeader.CreateJPEGHeader(cache, type, width, height, qTables, qTableLength, restartInterval);

                // Output size is the header built in cache plus the scan data after the main
                // header, the table header and the table bytes. The 1024-byte cache bounds the
                // header that CreateJPEGHeader writes.
                byteData = new byte[totalLen + (payload.Length - (jpgHeaderStartPos + qTableLength))];
                Buffer.BlockCopy(cache, 0, byteData, start, totalLen);

                start += totalLen;
                Buffer.BlockCopy(payload, jpgHeaderStartPos + qTableLength, byteData, start, (payload.Length - (jpgHeaderStartPos + qTableLength)));
            }
            else
            {
                if (type < 64)
                {
                    byteData = new byte[payload.Length - 8];
                    Buffer.BlockCopy(payload, 8, byteData, 0, payload.Length - 8);
                }
                else
                {
                    byteData = new byte[payload.Length - 12];
                    Buffer.BlockCopy(payload, 12, byteData, 0, payload.Length - 12);
                }

            }
            return byteData;
        }

        public void ExtractMJPEGSize(byte[] payload, ref int nJPGWidth, ref int nJPGHeight)
        {
            // Each byte is the dimension divided by 8, so 0x50 gives 640 and 0x3C gives 480.
            nJPGWidth = payload[6] << 3;
            nJPGHeight = payload[7] << 3;
        }

        private BaseFrame MakeH265Frame()
        {
            // FRAME_BUFFER_SIZE starts at 10000 and only grows, so a large frame leaves a larger
            // starting buffer for every later frame of every codec in this session.
            byte[] frameBuffer = new byte[FRAME_BUFFER_SIZE];
            byte[] h265Frame = null;

            bool marker = false;
            FRAME_TYPE h265FrameType = FRAME_TYPE.UNKNOWN_FRAME;
            BaseFrame h265 = new VideoFrame();

            lock (m_RtpPackets)
            {
                int nNALStartBit = 0;
                int nNALEndBit = 0;

                int nSumBufLen = 0;
                uint timeStamp = 0;

                if (m_RtpPackets.Count > 0)
                {
                    // The first queued packet's timestamp defines the frame. Later packets with a
                    // different timestamp are still dequeued and parsed, but contribute no bytes.
                    RecvPacket packet = (RecvPacket)m_RtpPackets.Peek();
                    timeStamp = ExtractTimeStamp(packet.Buffer);
                }

                while (m_RtpPackets.Count > 0)
                {
                    RecvPacket p = (RecvPacket)m_RtpPackets.Dequeue();
                    byte[] payload = GetPayLoad(p);

                    marker = ExtractMarkerBit(p.Buffer);

                    uint p_timeStamp = ExtractTimeStamp(p.Buffer);

                    //video 해상도용 width, height
                    int nTmpW = 0;
                    int nTmpH = 0;
                    int nH265Type = ExtractH265NALUnit(payload, ref h265Frame, ref nNALStartBit, ref nNALEndBit, ref nTmpW, ref nTmpH);
                    if (nTmpW != 0 && nTmpH != 0)
                    {
                        m_nWidth = nTmpW;
                        m_nHeight = nTmpH;
                    }

                    if (h265Frame != null && timeStamp == p_timeStamp)
                    {
                        int nTotalLen = nSumBufLen + h265Frame.Length;

                        // For example, with a size of 10000, 9500 bytes filled and an 800-byte
                        // piece, the total of 10300 is not under 10000. The buffer is resized to
                        // exactly 10300 and FRAME_BUFFER_SIZE becomes 10300.
                        if (nTotalLen < FRAME_BUFFER_SIZE)
                        {
                            Buffer.BlockCopy(h265Frame, 0, frameBuffer, nSumBufLen, h265Frame.Length);
                            nSumBufLen += h265Frame.Length;
                        }
                        else
                        {
                            Array.Resize<byte>(ref frameBuffer, nSumBufLen + h265Frame.Length);
                            Buffer.BlockCopy(h265Frame, 0, frameBuffer, nSumBufLen, h265Frame.Length);
                            nSumBufLen += h265Frame.Length;

                            FRAME_BUFFER_SIZE = nTotalLen;
                        }
                    }

                    if (nNALStartBit == 0x80)
                    {
                        // Only start fragments set the frame type, and the last start fragment of
                        // type 19 or 1 in the frame wins. An I-frame re-enables delivery through
                        // m_bFrameDrop.
                        if (nH265Type == 19) //IDR
                        {
                            h265FrameType = FRAME_TYPE.IFRAME;
                            m_bFrameDrop = true;
                        }
                        else if (nH265Type == 1) //PFrame
                        {
                            h265FrameType = FRAME_TYPE.PFRAME;
                        }
                    }

                    nNALStartBit = 0;
                    nNALEndBit = 0;

                    if (marker)
                        break;
                }

                // Shrinks the buffer to the bytes written. When it was grown in the loop, its
                // length already equals nSumBufLen.
                if (FRAME_BUFFER_SIZE > nSumBufLen)
                {
                    Array.Resize<byte>(ref frameBuffer, nSumBufLen);
                }

                // The queue ran dry with no marker packet. Clearing m_bFrameDrop stops OnReceived
                // from delivering frames until an I-frame sets it again.
                if (!marker)
                {
                    m_bFrameDrop = false;
                }

                h265.m_nSequence = m_nVideoSequence++;
                h265.m_nCodecType = CODEC_TYPE.H265;
                h265.m_tRecTime = SYSTEM_TIME.Now;
                ((VideoFrame)h265).m_nWidth = (UInt16)m_nWidth;
                ((VideoFrame)h265).m_nHeight = (UInt16)m_nHeight;
                ((VideoFrame)h265).m_nFrameType = h265FrameType;
                ((VideoFrame)h265).m_nCodecType = CODEC_TYPE.H265;
                ((VideoFrame)h265).m_nTimeStamp = timeStamp / 90;
                h265.m_btFrame = frameBuffer;
            }

            return h265;
        }


        /// <summary>
        /// Drains the queue up to and including the first marker packet. Unlike the H.265 builder,
        /// every dequeued packet contributes bytes and the timestamp comes from the last one. An
        /// SPS updates the resolution. Every packet other than an SPS, PPS or SEI re-evaluates the
        /// frame type, so the last one decides; a trailing packet of another type leaves
        /// UNKNOWN_FRAME, which OnReceived does not deliver.
        /// </summary>
        private BaseFrame MakeH264Frame()
        {
            FRAME_TYPE h264FrameType = FRAME_TYPE.UNKNOWN_FRAME;
            byte[] frameBuffer = new byte[FRAME_BUFFER_SIZE];
            byte[] h264Frame = null;
            BaseFrame h264 = new VideoFrame();
            int nsumBufLen = 0;
            bool marker = false;

            lock (m_RtpPackets)
            {
                uint timeStamp = 0;
                while (m_RtpPackets.Count > 0)
                {
                    RecvPacket p = (RecvPacket)m_RtpPackets.Dequeue();
                    byte[] payload = GetPayLoad(p);

                    marker = ExtractMarkerBit(p.Buffer);
                    timeStamp = ExtractTimeStamp(p.Buffer);

                    //video 해상도용 width, height
                    int nNalType1 = (payload[0] & 0x1F);
                    if (nNalType1 == H264_SEQUENCE_PARAMETER_SET)
                    {
                        H264CodecInfo.H264Info h264Info = H264CodecInfo.GetH264CodecInfo(payload);
                        m_nWidth = h264Info.pic_width;
                        m_nHeight = h264Info.pic_height;
                    }

                    if (nNalType1 != H264_SEQUENCE_PARAMETER_SET && nNalType1 != H264_PICTURE_PARAMETER_SET 
                        && nNalType1 != H264_SUPPLEMENTAL_ENHANCEMENT_INFORMATION)
                    {
                        // FU-A fragments all carry the type in their FU header, so middle and end
                        // fragments of an IDR still report IFRAME.
                        h264FrameType = ExtractFrameType(payload);
                        if (h264FrameType == FRAME_TYPE.IFRAME)
                        {
                            m_bFrameDrop = true;
                        } 
                    }

                    // This runs after the frame-type check, so an SPS earlier in the same frame
                    // has already set m_bSpS when the IDR start fragment is converted.
                    h264Frame = ExtractH264NALUnit(payload);
                    if (h264Frame != null)
                    {
                        int nTotalLen = nsumBufLen + h264Frame.Length;

                        if (nTotalLen < FRAME_BUFFER_SIZE)
                        {
                            Buffer.BlockCopy(h264Frame, 0, frameBuffer, nsumBufLen, h264Frame.Length);
                            nsumBufLen += h264Frame.Length;
                        }
                        else
                        {
                            Array.Resize<byte>(ref frameBuffer, nsumBufLen + h264Frame.Length);
                            Buffer.BlockCopy(h264Frame, 0, frameBuffer, nsumBufLen, h264Frame.Length);
                            nsumBufLen += h264Frame.Length;

                            FRAME_BUFFER_SIZE = nTotalLen;
                        }
                    }

                    if (marker)
                        break;
                }

                if (FRAME_BUFFER_SIZE > nsumBufLen)
                {
                    Array.Resize<byte>(ref frameBuffer, nsumBufLen);
                }

                if (!marker)
                {
                    m_bFrameDrop = false;
                }

                // Resetting here means the next frame's start fragments get a 4-byte start code
                // unless another SPS arrives first.
                m_bSpS = false;

                h264.m_nSequence = m_nVideoSequence++;
                h264.m_nCodecType = CODEC_TYPE.H264;
                h264.m_tRecTime = SYSTEM_TIME.Now;
                ((VideoFrame)h264).m_nWidth = (UInt16)m_nWidth;
                ((VideoFrame)h264).m_nHeight = (UInt16)m_nHeight;
                ((VideoFrame)h264).m_nFrameType = h264FrameType;
                ((VideoFrame)h264).m_nCodecType = CODEC_TYPE.H264;
                ((VideoFrame)h264).m_nTimeStamp = timeStamp / 90;
                h264.m_btFrame = frameBuffer;
            }

            return h264;
        }

        /// <summary>
        /// Frame type and resolution come only from the first queued payload, and the resolution is
        /// written directly into the session fields through ref. Payloads are appended as they are,
        /// with no start codes added. The timestamp comes from the last dequeued packet.
        /// </summary>
        public BaseFrame MakeMPEG4Frame()
        {
            byte[] frameBuffer = new byte[FRAME_BUFFER_SIZE];
            byte[] mpeg4Frame = null;
            BaseFrame mpeg4 = new VideoFrame();
            FRAME_TYPE mpeg4FrameType = FRAME_TYPE.UNKNOWN_FRAME;
            int nsumBufLen = 0;
            bool marker = false;

            lock (m_RtpPackets)
            {
                //frame type용 mpeg4 frame type
                if (m_RtpPackets.Count != 0)
                {
                    RecvPacket firstPack = (RecvPacket)m_RtpPackets.Peek();
                    mpeg4FrameType = ExtractMPEG4FrameType(GetPayLoad(firstPack), ref m_nWidth, ref m_nHeight);

                    if(mpeg4FrameType == FRAME_TYPE.IFRAME)
                    {
                        m_bFrameDrop = true;
                    }
                }

                uint timeStamp = 0;

                while (m_RtpPackets.Count > 0)
                {
                    RecvPacket p = (RecvPacket)m_RtpPackets.Dequeue();
                    marker = ExtractMarkerBit(p.Buffer);
                    timeStamp = ExtractTimeStamp(p.Buffer);

                    mpeg4Frame = GetPayLoad(p);
                    int nTotalLen = nsumBufLen + mpeg4Frame.Length;

                    if (nTotalLen < FRAME_BUFFER_SIZE)
                    {
                        Buffer.BlockCopy(mpeg4Frame, 0, frameBuffer, nsumBufLen, mpeg4Frame.Length);
                        nsumBufLen += mpeg4Frame.Length;
                    }
                    else
                    {
                        Array.Resize<byte>(ref frameBuffer, nsumBufLen + mpeg4Frame.Length);
                        Buffer.BlockCopy(mpeg4Frame, 0, frameBuffer, nsumBufLen, mpeg4Frame.Length);
                        nsumBufLen += mpeg4Frame.Length;

                        FRAME_BUFFER_SIZE = nTotalLen;
                    }
                    
                    if (marker)
                        break;
                }

                if(!marker)
                {
                    m_bFrameDrop = false;
                }

                mpeg4.m_nSequence = m_nVideoSequence++;
                ((VideoFrame)mpeg4).m_nFrameType = mpeg4FrameType;
                ((VideoFrame)mpeg4).m_nWidth = (UInt16)m_nWidth;
                ((VideoFrame)mpeg4).m_nHeight = (UInt16)m_nHeight;
                ((VideoFrame)mpeg4).m_nTimeStamp = timeStamp / 90;
                mpeg4.m_nCodecType = CODEC_TYPE.MPEG4;
                if (frameBuffer.Length > nsumBufLen)
                {
                    Array.Resize<byte>(ref frameBuffer, nsumBufLen);
                }
                mpeg4.m_btFrame = frameBuffer;
                mpeg4.m_tRecTime = SYSTEM_TIME.Now;
            }

            return mpeg4;
        }

        // JPEG Frame만드는 유일한 시점(marker를 기점으로)
        public BaseFrame MakeMJPEGFrame()
        {
            // Every frame is reported as IFRAME at the size read from the first packet's header.
            // Each dequeued packet sets m_bFrameDrop, so a frame that reaches its marker is always
            // delivered; it is cleared again only when the queue empties first.
            byte[] frameBuffer = new byte[FRAME_BUFFER_SIZE];
            byte[] jpgFrame = null;
            bool marker = false;
            BaseFrame jpg = new VideoFrame();
            int jpgWidth = 0;
            int jpgHeight = 0;
            int nsumBufLen = 0;

            lock (m_RtpPackets)
            {
                if (m_RtpPackets.Count != 0)
                {
                    RecvPacket firstPack = (RecvPacket)m_RtpPackets.Peek();
                    ExtractMJPEGSize(GetPayLoad(firstPack), ref jpgWidth, ref jpgHeight);
                }   

                uint timeStamp = 0;

                while (m_RtpPackets.Count > 0)
                {
                    RecvPacket p = (RecvPacket)m_RtpPackets.Dequeue();
                    marker = ExtractMarkerBit(p.Buffer);
                    timeStamp = ExtractTimeStamp(p.Buffer);
                    jpgFrame = ExtractJPEGPayLoad(GetPayLoad(p));

                    int nTotalLen = nsumBufLen + jpgFrame.Length;

                    if (nTotalLen < FRAME_BUFFER_SIZE)
                    {
                        Buffer.BlockCopy(jpgFrame, 0, frameBuffer, nsumBufLen, jpgFrame.Length);
                        nsumBufLen += jpgFrame.Length;
                    }
                    else
                    {
                        Array.Resize<byte>(ref frameBuffer, nsumBufLen + jpgFrame.Length);
                        Buffer.BlockCopy(jpgFrame, 0, frameBuffer, nsumBufLen, jpgFrame.Length);
                        nsumBufLen += jpgFrame.Length;

                        FRAME_BUFFER_SIZE = nTotalLen;
                    }
                    m_bFrameDrop = true;

                    if (marker)
                        break;
                }

                if(!marker)
                {
                    m_bFrameDrop = false;
                }

                jpg.m_nSequence = m_nVideoSequence++;
                jpg.m_nCodecType = CODEC_TYPE.MJPEG;
                jpg.m_tRecTime = SYSTEM_TIME.Now;
                ((VideoFrame)jpg).m_nWidth = (UInt16)jpgWidth;
                ((VideoFrame)jpg).m_nHeight = (UInt16)jpgHeight;
                ((VideoFrame)jpg).m_nFrameType = FRAME_TYPE.IFRAME;
                ((VideoFrame)jpg).m_nCodecType = CODEC_TYPE.MJPEG;
                ((VideoFrame)jpg).m_nTimeStamp = timeStamp / 90;
                if (frameBuffer.Length > nsumBufLen)
                {
                    Array.Resize<byte>(ref frameBuffer, nsumBufLen);
                }
                jpg.m_btFrame = frameBuffer;
            }

            return jpg;

        }

        /// <summary>
        /// Concatenates every queued payload. There is no marker stop, because OnReceived calls
        /// this only after queuing a marker packet. The timestamp comes from the last packet.
        /// Channel and sampling are fixed at 1 and 8, and the bit count and codec come from the
        /// payload type.
        /// </summary>
        public BaseFrame MakeAudioFrame(int nPayLoadType)
        {
            byte[] frameBuffer = null;
            BaseFrame audio = new AudioFrame();
            byte[] testFrame = null;
            uint nTimeStamp = 0;

            lock (m_RtpPackets)
            {
                testFrame = null;

                while (m_RtpPackets.Count > 0)
                {
                    RecvPacket p = (RecvPacket)m_RtpPackets.Dequeue();
                    testFrame = GetPayLoad(p);

                    nTimeStamp = ExtractTimeStamp(p.Buffer);

                    if (frameBuffer == null)
                    {
                        // GetPayLoad returns a new array each call, so the first payload can serve
                        // as the frame buffer without another copy.
                        frameBuffer = testFrame;
                    }
                    else
                    {
                        int nOldLen = frameBuffer.Length;
                        Array.Resize<byte>(ref frameBuffer, frameBuffer.Length + testFrame.Length);
                        Buffer.BlockCopy(testFrame, 0, frameBuffer, nOldLen, testFrame.Length);
                    }
                }

                audio.m_btFrame = frameBuffer;

                ///////////////////////////////////////////////////////////////////////////
                // A-Law(PT:8)은 압축방식(?)으로 인해 (G.711, G.726-16/24/32/40)
                // 샘플링 레이트와 비트율이 다름
                // ONVIF 기준 : 8비트율, 8kHz(Clock Rate), PCM A-law(encoding), mono(channel) 1개
                // PCM A-law는 기존 64Kbit/s -> 압축방식을 이용해서 bitrate를 높임!
                // ex) 보드로 부터 비트율이 low21600, high44800비트율로 들어옴
                // ※ 상황에 따라 압축방식방식(A-Law, G.726)을 변경해 주어야함(?)
                ((AudioFrame)audio).m_nChannel = 1; //Allways 1
                ((AudioFrame)audio).m_nSampling = 8;
                ((AudioFrame)audio).m_nTimeStamp = nTimeStamp / 90;

                // 압축방식에 따른 비트율
                if (nPayLoadType == G711_PAYLOAD_TYPE)
                {
                    ((AudioFrame)audio).m_nBits = 8; 
                    ((AudioFrame)audio).m_nCodecType = CODEC_TYPE.PCMU_G711;
                }
                else
                {
                    // A payload type other than these four leaves m_nBits unset, but OnReceived
                    // only passes 0 and these four values.
                    if (nPayLoadType == G726_PAYLOAD_TYPE1)
                        ((AudioFrame)audio).m_nBits = 4;
                    else if (nPayLoadType == G726_PAYLOAD_TYPE2)
                        ((AudioFrame)audio).m_nBits = 2;
                    else if (nPayLoadType == G726_PAYLOAD_TYPE3)
                        ((AudioFrame)audio).m_nBits = 3;
                    else if (nPayLoadType == G726_PAYLOAD_TYPE4)
                        ((AudioFrame)audio).m_nBits = 5;

                    ((AudioFrame)audio).m_nCodecType = CODEC_TYPE.G726;
                }
                ///////////////////////////////////////////////////////////////////////////
            }

            return audio;
        }

        // mpeg4용 frame type 만들기
        public FRAME_TYPE ExtractMPEG4FrameType(byte[] payload, ref int nWidth, ref int nHeight)
        {     
            int i = 0;
            for(int n=0; n < payload.Length; n++)
            {
                i = n;
                //find "0x000001B6"
                if (payload[i] == 0x00 && payload[i + 1] == 0x00 && payload[i + 2] == 0x01 && payload[i+3] == 0xB6)
                {
                    i += 4;
                    break;
                }
            }

            //find IFRAME
            if ((payload[i] & 0xC0) == 0)
            {
                // For an I-frame, the bytes after 00 00 01 20 are parsed for the layer size;
                // without a match, nPos1 stays 0 and the whole payload is parsed. A zero width or
                // height leaves the caller's value unchanged.
                int nPos1 = 0;
                int nPos2 = 0;
                for (int nn = 0; nn < payload.Length; nn++)
                {
                    nPos2 = nn;
                    if (payload[nPos2] == 0x00 && payload[nPos2 + 1] == 0x00 && payload[nPos2 + 2] == 0x01 && payload[nPos2 + 3] == 0x20)
                    {
                        nPos1 = nPos2 + 4;
                        break;
                    }
                }

                //width, height
                byte[] byte1 = new byte[payload.Length - nPos1];
                Buffer.BlockCopy(payload, nPos1, byte1, 0, byte1.Length);

                MPEG4CodecInfo.MPEG4Info info = MPEG4CodecInfo.GetMPEG4CodecInfo(byte1);
                if (info.Video_object_layer_width != 0)
                    nWidth = info.Video_object_layer_width;
                if(info.Video_object_layer_height != 0)
                    nHeight = info.Video_object_layer_height;

                return FRAME_TYPE.IFRAME;
            }
            //find PFRAME
            else if ((payload[i] & 0xC0) == 0x40)
            {
                return FRAME_TYPE.PFRAME;
            }

            return FRAME_TYPE.UNKNOWN_FRAME;
        }

        /// <summary>
        /// RTP bytes 2 and 3 hold a big-endian sequence number. Swapping them lets BitConverter
        /// read it on a little-endian host, so 0x12 0x34 gives 4660.
        /// </summary>
        public ushort ExtractSeqNum(RecvPacket packet)
        {
            byte[] b = new byte[4];
            UInt16 seqNum = 0;

            b[0] = packet.Buffer[3];
            b[1] = packet.Buffer[2];

            seqNum = System.BitConverter.ToUInt16(b, 0);
            return seqNum;
        }

        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            return false;
        }

        /// <summary>
        /// Forwards this session itself to the callback in place of the incoming state.
        /// </summary>
        public override void OnConnected(Int32 nErrCode, object state)
        {
            //상위 세션 등록요청
            if (D_OnConnected != null)
                D_OnConnected(nErrCode, this);
        }

        public override void OnDisConnected()
        {
            //상위 세션 identify 하고 ClientSession이 알아채기
            if (D_OnDisConnected != null)
                D_OnDisConnected(this);
        }

        /// <summary>
        /// Audio packets are queued in arrival order with no reordering, and their frames are
        /// delivered whenever a marker arrives, without the m_bFrameDrop check. Video packets go
        /// through sequence checking and reordering, and their frames are delivered only when the
        /// conditions below hold. Any exception, including one from a short or malformed packet, is
        /// swallowed so the receive callback keeps running.
        /// </summary>
        public override void OnReceived(RecvPacket packet)
        {
            //sequence 순차대로 저장
            try
            {
                ushort nSeqNum = ExtractSeqNum(packet);
                m_bMarker = ExtractMarkerBit(packet.Buffer);
                int nPayLoadNum = ExtractPayLoadType(packet.Buffer);
                BaseFrame media = null;

                ///////////////////////////////////////////////////////////////////////////
                // G.726은 여러 압축방식(G.726-16/24/32/40)이 존재하므로
                // PayLoadType도 G.726과 관련된 압축방식이 4개존재함을 알 수 있다.
                //   97 -> G726-16 복호화
                //   99 -> G726-24 복호화
                //  100 -> G726-32 복호화
                //  101 -> G726-40 복호화
                if (nPayLoadNum == G711_PAYLOAD_TYPE || nPayLoadNum == G726_PAYLOAD_TYPE1 ||
                    nPayLoadNum == G726_PAYLOAD_TYPE2 || nPayLoadNum == G726_PAYLOAD_TYPE3 ||
                    nPayLoadNum == G726_PAYLOAD_TYPE4)
                {
                    lock (m_RtpPackets)
                        m_RtpPackets.Enqueue(packet);

                    if (m_bMarker)
                    {
                        // Without a marker, media stays null and the packet simply waits in the
                        // queue for the rest of the audio frame.
                        media = MakeAudioFrame(nPayLoadNum);
                    }

                    if (media != null)
                    {
                        MediaObj mediaObj = new MediaObj();

                        // m_nParentSessID comes from the base session.
                        mediaObj.m_nSessID = m_nParentSessID;
                        mediaObj.m_Uuid = m_CamUuid;
                        mediaObj.m_nMediaID = m_nMediaID;

                        mediaObj.m_lstFrame.Add(media);

                        if (D_OnMedia != null)
                            D_OnMedia(mediaObj);                        
                    }
                }
                else if (nPayLoadNum == H264_PAYLOAD_TYPE || nPayLoadNum == MPEG4_PAYLOAD_TYPE || nPayLoadNum == MJPEG_PAYLOAD_TYPE)
                {
                    //처음수신할때 sequence 번호 초기화
                    if (m_bHaveSeenFirstPacket == false)
                    {
                        m_bHaveSeenFirstPacket = true;
                        m_nNextExpectedSeqNo = (ushort)(nSeqNum + 1);
                        lock (m_RtpPackets)
                            m_RtpPackets.Enqueue(packet);
                    }
                    else
                    {
                        if (nSeqNum != m_nNextExpectedSeqNo)
                        {
                            // Ahead across a wrap past 65535, or far behind after the camera restarted its
                            // numbering: both resynchronise below. A packet just behind is a late one and dropped.
                            short nSeqDiff = (short)(nSeqNum - m_nNextExpectedSeqNo);
                            // For example, with 100 expected, 103 gives 3 and is buffered, while
                            // 95 gives -5 and is dropped. With 65534 expected, 1 gives (short)(1 -
                            // 65534) = 3 and is buffered. With 5000 expected, 10 gives -4990 and
                            // is buffered.
                            if (nSeqDiff > 0 || nSeqDiff < -100)
                            {
                                //sequence packet 큐에 담기
                                m_lstReorderingBuffer.Add(packet);

                                // The first out-of-order marker still sets m_bMarker, so the
                                // builder below drains the in-order queue. That queue holds no
                                // marker packet, so the builder clears m_bFrameDrop and the
                                // partial frame is withheld. On the second marker, all queued and
                                // buffered packets are discarded and numbering restarts after this
                                // packet. Frames then stay withheld until an I-frame or an MJPEG
                                // packet sets m_bFrameDrop again.
                                if (m_bMarker)
                                {
                                    m_nMarkerCount++;
                                    if (m_nMarkerCount == 2)
                                    {
                                        lock (m_RtpPackets)
                                            m_RtpPackets.Clear();

                                        m_lstReorderingBuffer.Clear();

                                        m_nNextExpectedSeqNo = (ushort)(nSeqNum + 1);

                                        m_nVideoSequence += 2;

                                        m_nMarkerCount = 0;
                                        m_bFrameDrop = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For example, with 100 expected and 102, 101 and 104 buffered, packet
                            // 100 is queued, then 101 and 102 are drained, and 103 becomes
                            // expected while 104 stays buffered. If nothing is drained, the
                            // expected number simply becomes nSeqNum + 1.
                            lock (m_RtpPackets)
                                m_RtpPackets.Enqueue(packet);

                            bool bDone = false;
                            lock (m_lstReorderingBuffer)
                            {
                                //packet 보내기.
                                if (m_lstReorderingBuffer.Count != 0)
                                {
                                    bool bFound;
                                    do
                                    {
                                        bFound = false;
                                        for (int i = 0; i < m_lstReorderingBuffer.Count; ++i)
                                        {
                                            RecvPacket p = m_lstReorderingBuffer[i];
                                            ushort nSeqNumTmp = ExtractSeqNum(p);
                                            if (nSeqNumTmp == m_nNextExpectedSeqNo)
                                            {
                                                if (ExtractMarkerBit(p.Buffer))
                                                {
                                                    m_bMarker = true;
                                                }
                                                lock (m_RtpPackets)
                                                    m_RtpPackets.Enqueue(p);
                                                m_lstReorderingBuffer.RemoveAt(i);
                                                m_nNextExpectedSeqNo = (ushort)(nSeqNumTmp + 1);
                                                bDone = true;
                                                bFound = true;
                                                break;
                                            }
                                        }
                                    } while (m_lstReorderingBuffer.Count > 0 && bFound);
                                }
                            }

                            if (!bDone)
                                m_nNextExpectedSeqNo = (ushort)(nSeqNum + 1);
                        }
                    }

                    //MJPEG, H264, MPEG4 Frame 만듬
                    if (m_bMarker)
                    {
                        // Payload type 98 carries either codec, and the first queued payload
                        // decides which builder drains the queue. After a resync the queue is
                        // empty, so no frame is built.
                        if (nPayLoadNum == H264_PAYLOAD_TYPE)
                        {
                            RecvPacket firstPacket = null;
                            lock (m_RtpPackets)
                            {
                                if (m_RtpPackets.Count > 0)
                                    firstPacket = (RecvPacket)m_RtpPackets.Peek();
                            }

                            if (firstPacket != null)
                            {
                                byte[] firstPayload = this.GetPayLoad(firstPacket);

                                if (IsH264Codec(firstPayload))
                                {
                                    media = MakeH264Frame();
                                }
                                else
                                {
                                    media = MakeH265Frame();
                                }
                            }
                        }
                        else if (nPayLoadNum == MJPEG_PAYLOAD_TYPE)
                        {
                            media = MakeMJPEGFrame();
                        }
                        else if (nPayLoadNum == MPEG4_PAYLOAD_TYPE)
                        {
                            media = MakeMPEG4Frame();
                        }

                        ///////////////////////////////////////////////////////////////////////////
                        // Client 에서 frame drop을 판단하는 조건 추가
                        // I-frame이 아니면 무조건 미디어 큐에 쌓고있기 때문에 해상도 변경시 화면깨짐현상발생
                        ///////////////////////////////////////////////////////////////////////////
                        if (media != null && m_bFrameDrop == true && ((VideoFrame)media).m_nFrameType != FRAME_TYPE.UNKNOWN_FRAME)
                        {
                            // Delivery needs m_bFrameDrop to be true, which starts true, is set by
                            // I-frames and MJPEG packets, and is cleared by an incomplete drain or
                            // a resync. The frame type must also be known, so frames after a gap
                            // are held back until the next I-frame.
                            MediaObj mediaObj = new MediaObj();

                            mediaObj.m_nSessID = m_nParentSessID;
                            mediaObj.m_Uuid = m_CamUuid;
                            mediaObj.m_nMediaID = m_nMediaID;


                            mediaObj.m_lstFrame.Add(media);

                            if (D_OnMedia != null)
                                D_OnMedia(mediaObj);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override void OnSent(SendPacket packet)
        {
            // Each completed send packet is disposed here once the send finishes.
            packet.Dispose();
        }

        public override void OnBlockSendBuffer()
        {

        }
        ///////////////////////////////////////////////////////////////////////////
        // accessor
        public override string Key
        {
            get
            {
                STREAM_TYPE type = (STREAM_TYPE)m_nSessType;
                // The media id is not part of the key, so the audio child, which copies the
                // session type, camera UUID and profile, gets the same key as its parent.
                return $"{type.ToString()}{m_CamUuid.ToString()}{m_nProfile.ToString()}";
            }
        }

        public Guid CamUuid
        {
            get { return m_CamUuid; }
            set { m_CamUuid = value; }
        }

        public UInt32 nProfile
        {
            get { return m_nProfile; }
            set { m_nProfile = value; }
        }

        public UInt32 MediaID
        {
            get { return m_nMediaID; }
            set { m_nMediaID = value; }
        }
    }
}
