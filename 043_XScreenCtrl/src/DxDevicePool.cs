/*
 * Keeps a process-wide pool of Direct3D devices so controls can borrow a device instead of
 * creating one each time. GetDxDeviceHandle reuses a queued handle or creates one on a hidden 2x2
 * PictureBox, then resets its device onto the caller's control. ReleaseDxDeviceHandle resets the
 * device back to that hidden box and queues it, or disposes it when pooling is off or the queue is
 * full. All queue access is under a lock on the queue itself. SetPoolCount must run before any
 * release for a handle to be kept, and Dispose empties the queue and turns pooling off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LogLib;
using DxLibDirect3D;

namespace XScreenCtrl
{
    /// <summary>
    /// Singleton reached only through the static methods at the end; the constructor is private.
    /// </summary>
    public class DxDevicePool
    {
        private static readonly DxDevicePool s_Instance = new DxDevicePool();

        /// <summary>
        /// Idle handles waiting to be lent; it is also the lock object for every pool operation,
        /// including the Monitor.Wait in the create loop.
        /// </summary>
        private Queue<DxDeviceHandle> m_lstDxDeviceHandle = new Queue<DxDeviceHandle>();
        private Format m_PixFormat;
        /// <summary>
        /// Last handle id issued; it changes only through Interlocked.Increment, so the first id is
        /// 1.
        /// </summary>
        private int m_nCurrentHID = 0;

        /// <summary>
        /// Set once by SetPoolCount and cleared by Dispose; while false, released handles are
        /// disposed rather than queued.
        /// </summary>
        private bool m_bUsePool = false;
        private int m_nPoolCount = 0;

        private DxDevicePool()
        {
            // The format is fixed at construction and shared by every handle this pool creates.
            m_PixFormat = GetDeviceFormat();
        }

        private void Release()
        {
            // Cleared first, so a handle released after this point is disposed instead of
            // refilling the queue.
            m_bUsePool = false;
            lock (m_lstDxDeviceHandle)
            {
                while (m_lstDxDeviceHandle.Count > 0)
                {
                    DxDeviceHandle handle = m_lstDxDeviceHandle.Dequeue();
                    DisposeDxDeviceHandle(handle);
                }
            }
        }

        private DxDeviceHandle CreateDxDeviceHandle(Control hControl)
        {
            DxDeviceHandle handle = null;
            PictureBox picDummy = null;
            DxDevice dxDevice = null;
            try
            {
                // The handle keeps this box as its home window, so the box lives as long as the
                // device and is disposed with it.
                picDummy = new PictureBox();
                picDummy.Size = new Size(2, 2);

                LogManager.OutputDebugString(LOG_TYPE.DEBUG, this, "[INIT] New DxDevice Start", LogLib.SUB_LOG_TYPE.LOG_DEBUG);
                
                // With a null control the device starts on the dummy box; the caller's control is
                // attached later through SwitchWindowHandle.
                dxDevice = new DxDevice(hControl == null ? picDummy.Handle : hControl.Handle);
                

                LogManager.OutputDebugString(LOG_TYPE.DEBUG, this, "[INIT] New DxDevice End: " + (dxDevice.PtrOutDevice).ToInt64(), LogLib.SUB_LOG_TYPE.LOG_DEBUG);

                handle = new DxDeviceHandle(GetNextHID(), m_PixFormat, dxDevice, picDummy);
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.ERROR_LOG, this, "[EXCEPTION] DxDevicePool.CreateDxDeviceHandle : " + ex.Message, LogLib.SUB_LOG_TYPE.LOG_ERROR);

                // No handle owns these objects yet, so they are disposed here; null tells the
                // caller to retry.
                if (dxDevice != null)
                    dxDevice.Dispose();
                if (picDummy != null)
                    picDummy.Dispose();

                return null;
            }

            return handle;
        }


        private void DisposeDxDeviceHandle(DxDeviceHandle handle)
        {
            handle.Dispose();
        }


        private void _SetPoolCount(int nCount)
        {
            // Only the first call after startup or after Dispose takes effect. Example:
            // SetPoolCount(4) then SetPoolCount(8) keeps a limit of 4.
            if (m_bUsePool)
                return;

            m_bUsePool = true;
            m_nPoolCount = nCount;
        }

        private DxDeviceHandle _GetDxDeviceHandle(Control hControl)
        {
            DxDeviceHandle handle = null;
            lock (m_lstDxDeviceHandle)
            {
                if (m_lstDxDeviceHandle.Count > 0)
                {
                    handle = m_lstDxDeviceHandle.Dequeue();
                    // A queued handle sits on its dummy box, so it is reset to the caller's
                    // control handle and size; the returned ResultCode is not checked.
                    handle.SwitchWindowHandle(hControl);
                }
                else
                {
                    // リミットを超えて強制作成をすると計算が途中で落ちる可能性があるためSleepで
                    // 強制的に待たせて空き待ちを行う。
                    while (true)
                    {
                        // The loop exits only on a successful create or a handle returned to the
                        // pool, so a caller blocks here until a device is available; failed
                        // attempts return null and are retried every 10 ms, with the lock released
                        // while waiting, rather than thrown.
                        if (m_lstDxDeviceHandle.Count > 0)
                        {
                            handle = m_lstDxDeviceHandle.Dequeue();
                            break;
                        }

                        // Created on the dummy box, then switched to the caller's control below.
                        handle = CreateDxDeviceHandle(null);
                        if (handle != null)
                            break;

                        System.Threading.Monitor.Wait(m_lstDxDeviceHandle, 10);
                    }
                    
                    handle.SwitchWindowHandle(hControl);
                }
            }

            return handle;
        }

        private void _ReleaseDxDeviceHandle(DxDeviceHandle handle)
        {
            lock (m_lstDxDeviceHandle)
            {
                // A handle already queued, matched by id, is ignored, so releasing the same handle
                // twice neither queues nor disposes it twice.
                foreach (DxDeviceHandle dxHandle in m_lstDxDeviceHandle)
                {
                    if (handle.m_nDxHID == dxHandle.m_nDxHID)
                        return;
                }

                // Example: with a pool count of 2 and two idle handles queued, a third release
                // disposes its device and dummy box.
                if (m_bUsePool && m_lstDxDeviceHandle.Count < m_nPoolCount)
                {
                    // Moves the device back onto its own dummy box so it no longer renders to the
                    // caller's control.
                    handle.SwitchWindowHandle(null);
                    m_lstDxDeviceHandle.Enqueue(handle);
                }
                else
                {
                    DisposeDxDeviceHandle(handle);
                }
            }
        }

        private Format GetDeviceFormat()
        {
            try
            {
                return DxLibDirect3D.Format.X8R8G8B8;
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.ERROR_LOG, this, "[EXCEPTION] DxDevicePool.GetDeviceFormat : " + ex.Message, LogLib.SUB_LOG_TYPE.LOG_ERROR);
            }

            return DxLibDirect3D.Format.X1R5G5B5;
        }

        private uint GetNextHID()
        {
            // Each call yields a distinct id, which the duplicate-release check relies on.
            return (uint)System.Threading.Interlocked.Increment(ref m_nCurrentHID);
        }

        #region Static Functions...

        public static void SetPoolCount(int nCount)
        {
            // The public entry points forward to the single instance.
            s_Instance._SetPoolCount(nCount);
        }

        public static void Dispose()
        {
            s_Instance.Release();
        }

        public static DxDeviceHandle GetDxDeviceHandle(Control hControl)
        {
            return s_Instance._GetDxDeviceHandle(hControl);
        }

        public static void ReleaseDxDeviceHandle(DxDeviceHandle handle)
        {
            s_Instance._ReleaseDxDeviceHandle(handle);
        }

        #endregion
    }

    /// <summary>
    /// Pairs a device with the hidden window it idles on, plus an id and the pool's pixel format;
    /// the pool tells handles apart by the id.
    /// </summary>
    public class DxDeviceHandle
    {
        // Device-HID
        public uint m_nDxHID;
        public DxLibDirect3D.Format m_PixFormat;
        public DxLibDirect3D.DxDevice m_DxDevice;
        /// <summary>
        /// Window the device returns to when switched with null; it is disposed along with the
        /// device.
        /// </summary>
        public Control m_hWindow;

        public DxDeviceHandle(uint nDxHID, DxLibDirect3D.Format PixFormat, DxLibDirect3D.DxDevice dxDevice, Control hWindow)
        {
            m_nDxHID = nDxHID;
            m_PixFormat = PixFormat;
            m_DxDevice = dxDevice;
            m_hWindow = hWindow;
        }

        /// <summary>
        /// Disposes the device and then its window; errors are logged rather than thrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if(m_DxDevice != null)
                {
                    m_DxDevice.Dispose();
                }

                if (m_hWindow != null)
                {
                    m_hWindow.Dispose();
                }

                m_DxDevice = null;
                m_hWindow = null;
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.ERROR_LOG, this, "[EXCEPTION] DxDeviceHandle.Dispose : " + ex.Message, LogLib.SUB_LOG_TYPE.LOG_ERROR);
            }
        }

        /// <summary>
        /// Unlike Dispose, this leaves m_hWindow alive and releases only the device.
        /// </summary>
        public void DisposeDxDevice()
        {
            try
            {
                if (m_DxDevice != null)
                {
                    m_DxDevice.Dispose();
                }

                m_DxDevice = null;
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.ERROR_LOG, this, "[EXCEPTION] DxDeviceHandle.DisposeDxDevice : " + ex.Message, LogLib.SUB_LOG_TYPE.LOG_ERROR);
            }
        }


        public ResultCode SwitchWindowHandle(Control hControl)
        {
            try
            {
                // A null control means the handle's own window, whose handle, width and height are
                // used for the reset; any exception is logged and reported as E_NG.
                return m_DxDevice.Reset(hControl == null ? m_hWindow.Handle: hControl.Handle, hControl == null ? m_hWindow.Width: hControl.Width, hControl == null ? m_hWindow.Height: hControl.Height);
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.ERROR_LOG, LogLib.SUB_LOG_TYPE.LOG_ERROR, "[EXCEPTION] DxDeviceHandle.SwitchWindowHandle : " + ex.Message);
            }

            return ResultCode.E_NG;
        }
    }

}
