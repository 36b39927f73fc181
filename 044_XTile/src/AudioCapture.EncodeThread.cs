using System;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib;
using LogLib;
using LOG_TYPE = LogLib.LOG_TYPE;

namespace XTile
{
    public partial class AudioCapture
    {
        /// <summary>
        /// Takes the captured PCM frames off the queue, encodes each with the talk codec and hands
        /// the result on through OnTalkMediaData, until capturing stops.
        /// </summary>
        public void AudioEncodeThread()
        {
            try
            {
                while (m_bCapturing)
                {
                    byte[] btPcm = null;
                    lock (m_AudioQueue)
                    {
                        if (m_AudioQueue.Count > 0)
                            btPcm = m_AudioQueue.Dequeue();
                    }
                    if (btPcm == null)
                    {
                        Thread.Sleep(10);
                        continue;
                    }

                    int nOutLength = m_btAudioBuf.Length;
                    GCHandle hIn = GCHandle.Alloc(btPcm, GCHandleType.Pinned);
                    GCHandle hOut = GCHandle.Alloc(m_btAudioBuf, GCHandleType.Pinned);
                    int nRet;
                    try
                    {
                        nRet = DEC_EncodeAudio(m_pAEncID, hIn.AddrOfPinnedObject(), btPcm.Length, hOut.AddrOfPinnedObject(), ref nOutLength);
                    }
                    finally
                    {
                        hIn.Free();
                        hOut.Free();
                    }
                    if (nRet != 0 || nOutLength <= 0)
                        continue;

                    byte[] btEncoded = new byte[nOutLength];
                    Buffer.BlockCopy(m_btAudioBuf, 0, btEncoded, 0, nOutLength);
                    if (OnTalkMediaData != null)
                        OnTalkMediaData(m_rStatus.m_nTileID, m_rStatus.m_CamUuid, m_rStatus.m_nProfileHigh, m_rStatus.m_DeviceUuid, m_rStatus.m_nTalkCodec, btEncoded);
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.Vlog, this, "[EXCEPTION] AudioCapture.AudioEncodeThread : " + ex.Message);
            }
        }
    }
}
