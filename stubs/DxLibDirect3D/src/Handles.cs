// Part of the stand-in for the maker's Direct3D 9 wrapper: the wrapper hands native COM pointers
// around as IntPtr (PtrOutDevice, PtrOutTexture, ...). Here each such pointer is a key into this
// table of live managed objects; an unknown or released key resolves to null.
using System;
using System.Collections.Generic;

namespace DxLibDirect3D
{
    internal static class Handles
    {
        private static readonly Dictionary<long, object> s_Objects = new Dictionary<long, object>();
        private static long s_Next = 0x1000;

        internal static IntPtr Add(object o)
        {
            lock (s_Objects)
            {
                s_Next += 8;
                s_Objects[s_Next] = o;
                return new IntPtr(s_Next);
            }
        }

        internal static T Get<T>(IntPtr p) where T : class
        {
            lock (s_Objects)
            {
                object o;
                return s_Objects.TryGetValue(p.ToInt64(), out o) ? o as T : null;
            }
        }

        internal static void Remove(ref IntPtr p)
        {
            lock (s_Objects)
            {
                s_Objects.Remove(p.ToInt64());
            }
            p = IntPtr.Zero;
        }

        /// <summary>A texture pointer or a surface pointer, as the surface that holds the pixels.</summary>
        internal static Surface GetSurface(IntPtr p)
        {
            object o;
            lock (s_Objects)
            {
                s_Objects.TryGetValue(p.ToInt64(), out o);
            }
            DxTexture t = o as DxTexture;
            return t != null ? t.Surface : o as Surface;
        }
    }
}
