namespace LivePanoramaManaged {
    public class LivePanoramaInstance : System.IDisposable {
        protected unsafe CLivePanorama* livePanoLib;
        public unsafe LivePanoramaInstance() {
            CLivePanorama* memory = (CLivePanorama*)global::Module1.@new(172u);
            bool constructed = false;
            CLivePanorama* instance = null;
            try {
                // If allocation returns null, adm is skipped and livePanoLib ends up null.
                if (memory != null) {
                    instance = global::Module1.adm(memory);
                }
                constructed = true;
            } finally {
                // Only if adm throws is constructed still false; the raw 172-byte block is then
                // freed and the exception still propagates.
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
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool d) {
            // The native engine is released only on the disposing path, reached through the public
            // Dispose.
            if (d) {
                global::Module1.adl(livePanoLib);
            }
        }
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize((object)this);
        }
        public class PanoSize {
            public int nWidth;
            public int nHeight;
            public PanoSize() {
                nWidth = 0;
                nHeight = 0;
            }
        }
    }
}
