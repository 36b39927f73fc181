/*
 * Wraps a native panorama object reached through a pointer. The constructor allocates 172 bytes
 * and hands them to adm, and every later method passes that pointer plus its arguments to a
 * Module1 function. Most methods return that function's result code unchanged. The size and image
 * methods copy widths, heights and frames between managed objects and parallel arrays.
 * Dispose(true) passes the pointer to adl.
 */
namespace LivePanoramaManaged {
    public class LivePanoramaInstance : System.IDisposable {
        protected unsafe CLivePanorama* livePanoLib;
        public unsafe LivePanoramaInstance() {
            CLivePanorama* memory = (CLivePanorama*)global::Module1.@new(172u);
            // The flag is set only after adm returns, so if adm throws, the finally block deletes
            // the raw memory instead of leaking it.
            bool constructed = false;
            CLivePanorama* instance = null;
            try {
                if (memory != null) {
                    instance = global::Module1.adm(memory);
                }
                // Reached even when memory is null, so nothing is deleted and livePanoLib stays
                // null.
                constructed = true;
            } finally {
                if (!constructed) {
                    global::Module1.delete(memory);
                }
            }
            livePanoLib = instance;
        }
        public unsafe CommonLib.PANORAMA_RES_CODE UpdatePanoMap(double mapRatio, double panoRatio) {
            return global::Module1.ade(livePanoLib, mapRatio, panoRatio);
        }
        public unsafe CommonLib.PANORAMA_RES_CODE SetPanoRatio(double panoRatio) {
            return global::Module1.ada(livePanoLib, panoRatio);
        }
        public unsafe CommonLib.PANORAMA_RES_CODE ImportPanoMap(string mapFilePath, int srcCount) {
            return global::Module1.ImportPanoMap(livePanoLib, mapFilePath, srcCount);
        }
        public unsafe System.Collections.Generic.List<PanoSize> GetInitSrcSize() {
            System.Collections.Generic.List<PanoSize> sizes = new System.Collections.Generic.List<PanoSize>();
            // GetSrcCount is queried again on each pass, and a count of zero yields an empty list.
            for (int i = 0; i < global::Module1.GetSrcCount(livePanoLib); i++) {
                PanoSize size = new PanoSize();
                // The native call writes straight into the new object's fields through out
                // parameters.
                global::Module1.GetInitSrcSize(livePanoLib, i, out size.nWidth, out size.nHeight);
                sizes.Add(size);
            }
            return sizes;
        }
        public unsafe PanoSize GetPanoSize() {
            PanoSize size = new PanoSize();
            global::Module1.GetPanoSize(livePanoLib, out size.nWidth, out size.nHeight);
            return size;
        }
        public unsafe CommonLib.PANORAMA_RES_CODE GetPanoImage(System.Collections.Generic.List<PanoImage> sources, PanoImage result) {
            // Index i of frames, widths and heights all describe sources[i], and an empty list
            // gives zero-length arrays.
            byte[][] frames = new byte[sources.Count][];
            int[] widths = new int[sources.Count], heights = new int[sources.Count];
            for (int i = 0; i < sources.Count; i++) {
                frames[i] = sources[i].m_btFrame;
                widths[i] = sources[i].m_nWidth;
                heights[i] = sources[i].m_nHeight;
            }
            // All three result fields are overwritten through out parameters, so result must not
            // be null.
            CommonLib.PANORAMA_RES_CODE res = global::Module1.GetPanoImage(livePanoLib, frames, widths, heights, out result.m_btFrame, out result.m_nWidth, out result.m_nHeight);
            // Kept equal to the returned array's length, e.g. a 4-byte frame gives 4, and a null
            // frame gives 0.
            result.m_nBufferSize = result.m_btFrame == null ? 0 : result.m_btFrame.Length;
            return res;
        }
        public unsafe CommonLib.PANORAMA_RES_CODE MakePanoMap(System.Collections.Generic.List<PanoImage> sources, int srcCount, string mapFilePath) {
            // Only dimensions are passed here, and srcCount goes through separately from
            // sources.Count.
            int[] widths = new int[sources.Count], heights = new int[sources.Count];
            for (int i = 0; i < sources.Count; i++) {
                widths[i] = sources[i].m_nWidth;
                heights[i] = sources[i].m_nHeight;
            }
            return global::Module1.MakePanoMap(livePanoLib, widths, heights, srcCount, mapFilePath);
        }
        /// <summary>
        /// When disposing is false nothing is released.
        /// </summary>
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                global::Module1.adl(livePanoLib);
            }
        }
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Both dimensions start at zero until a native call fills them.
        /// </summary>
        public class PanoSize {
            public int nWidth;
            public int nHeight;
            public PanoSize() {
                nWidth = 0;
                nHeight = 0;
            }
        }
    }
    /// <summary>One BGRA image going into or coming out of the panorama engine.</summary>
    public class PanoImage {
        public byte[] m_btFrame;
        public int m_nBufferSize;
        public int m_nWidth;
        public int m_nHeight;
    }
}
