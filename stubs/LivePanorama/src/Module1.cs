// Stand-in for the native panorama stitcher (the C++ class CLivePanorama and the native
// functions the C++/CLI wrapper in 028_LivePanoramaManaged calls through Module1). The real
// stitcher finds matching points between neighbouring cameras; this one lays the sources side by
// side. A map (written by MakePanoMap, read by ImportPanoMap) records the number of sources and
// the size each had when the map was made; GetPanoImage scales each source to that size times the
// map ratio, joins them left to right and scales the result by the panorama ratio. Pixels are
// 4-byte BGRA, as the decoder gives them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using CommonLib;

/// <summary>The native engine object; its state lives in Module1's table, keyed by its address.</summary>
public struct CLivePanorama
{
}

public static unsafe class Module1
{
    private const string MapHeader = "LivePanoMap";

    private sealed class Engine
    {
        internal List<int[]> InitSizes;
        internal double MapRatio = 1.0;
        internal double PanoRatio = 1.0;
    }

    private static readonly Dictionary<IntPtr, Engine> s_Engines = new Dictionary<IntPtr, Engine>();

    private static Engine Get(CLivePanorama* p)
    {
        lock (s_Engines)
        {
            Engine e;
            return s_Engines.TryGetValue((IntPtr)p, out e) ? e : null;
        }
    }

    /// <summary>operator new.</summary>
    public static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    /// <summary>operator delete.</summary>
    public static void delete(void* p)
    {
        if (p != null) Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>CLivePanorama's constructor on the memory at p.</summary>
    public static CLivePanorama* adm(CLivePanorama* p)
    {
        lock (s_Engines) s_Engines[(IntPtr)p] = new Engine();
        return p;
    }

    /// <summary>CLivePanorama's deleting destructor.</summary>
    public static void adl(CLivePanorama* p)
    {
        if (p == null) return;
        lock (s_Engines) s_Engines.Remove((IntPtr)p);
        delete(p);
    }

    /// <summary>UpdatePanoMap: sources are now mapRatio times their size in the map.</summary>
    public static PANORAMA_RES_CODE ade(CLivePanorama* p, double mapRatio, double panoRatio)
    {
        Engine e = Get(p);
        if (e == null || e.InitSizes == null || mapRatio <= 0 || panoRatio <= 0) return PANORAMA_RES_CODE.ERR_FAIL;
        e.MapRatio = mapRatio;
        e.PanoRatio = panoRatio;
        return PANORAMA_RES_CODE.OK;
    }

    /// <summary>SetPanoRatio: the joined image is scaled by panoRatio.</summary>
    public static PANORAMA_RES_CODE ada(CLivePanorama* p, double panoRatio)
    {
        Engine e = Get(p);
        if (e == null || e.InitSizes == null || panoRatio <= 0) return PANORAMA_RES_CODE.ERR_FAIL;
        e.PanoRatio = panoRatio;
        return PANORAMA_RES_CODE.OK;
    }

    /// <summary>Reads a map made for srcCount sources.</summary>
    public static PANORAMA_RES_CODE ImportPanoMap(CLivePanorama* p, string path, int srcCount)
    {
        Engine e = Get(p);
        if (e == null || !File.Exists(path)) return PANORAMA_RES_CODE.ERR_FAIL;
        string[] lines = File.ReadAllLines(path);
        if (lines.Length < 2 || lines[0] != MapHeader || lines[1] != srcCount.ToString(CultureInfo.InvariantCulture)
            || lines.Length < 2 + srcCount) return PANORAMA_RES_CODE.ERR_FAIL;
        List<int[]> sizes = new List<int[]>();
        for (int i = 0; i < srcCount; i++)
        {
            string[] wh = lines[2 + i].Split(' ');
            int w, h;
            if (wh.Length != 2 || !int.TryParse(wh[0], out w) || !int.TryParse(wh[1], out h) || w <= 0 || h <= 0) return PANORAMA_RES_CODE.ERR_FAIL;
            sizes.Add(new[] { w, h });
        }
        e.InitSizes = sizes;
        e.MapRatio = 1.0;
        e.PanoRatio = 1.0;
        return PANORAMA_RES_CODE.OK;
    }

    /// <summary>Writes a map for srcCount sources of the given sizes and takes it as the current one.</summary>
    public static PANORAMA_RES_CODE MakePanoMap(CLivePanorama* p, int[] widths, int[] heights, int srcCount, string path)
    {
        Engine e = Get(p);
        if (e == null || srcCount < 1 || widths.Length != srcCount || heights.Length != srcCount) return PANORAMA_RES_CODE.ERR_FAIL;
        List<string> lines = new List<string> { MapHeader, srcCount.ToString(CultureInfo.InvariantCulture) };
        List<int[]> sizes = new List<int[]>();
        for (int i = 0; i < srcCount; i++)
        {
            if (widths[i] <= 0 || heights[i] <= 0) return PANORAMA_RES_CODE.ERR_FAIL;
            lines.Add(widths[i] + " " + heights[i]);
            sizes.Add(new[] { widths[i], heights[i] });
        }
        try
        {
            File.WriteAllLines(path, lines.ToArray());
        }
        catch (IOException)
        {
            return PANORAMA_RES_CODE.ERR_FAIL;
        }
        e.InitSizes = sizes;
        e.MapRatio = 1.0;
        e.PanoRatio = 1.0;
        return PANORAMA_RES_CODE.OK;
    }

    /// <summary>The number of sources in the map (0 without one) and the size of source i in it.</summary>
    public static int GetSrcCount(CLivePanorama* p)
    {
        Engine e = Get(p);
        return e == null || e.InitSizes == null ? 0 : e.InitSizes.Count;
    }

    public static void GetInitSrcSize(CLivePanorama* p, int i, out int width, out int height)
    {
        int[] s = Get(p).InitSizes[i];
        width = s[0];
        height = s[1];
    }

    /// <summary>The size of the joined image at the current ratios.</summary>
    public static void GetPanoSize(CLivePanorama* p, out int width, out int height)
    {
        Engine e = Get(p);
        width = 0;
        height = 0;
        if (e == null || e.InitSizes == null) return;
        double w = 0, h = 0;
        foreach (int[] s in e.InitSizes)
        {
            w += Math.Round(s[0] * e.MapRatio);
            h = Math.Max(h, Math.Round(s[1] * e.MapRatio));
        }
        width = Math.Max(1, (int)Math.Round(w * e.PanoRatio));
        height = Math.Max(1, (int)Math.Round(h * e.PanoRatio));
    }

    /// <summary>Joins one frame of each source (BGRA, width x height) into the panorama.</summary>
    public static PANORAMA_RES_CODE GetPanoImage(CLivePanorama* p, byte[][] frames, int[] widths, int[] heights,
        out byte[] result, out int resultWidth, out int resultHeight)
    {
        result = null;
        resultWidth = 0;
        resultHeight = 0;
        Engine e = Get(p);
        if (e == null || e.InitSizes == null || frames.Length != e.InitSizes.Count) return PANORAMA_RES_CODE.ERR_FAIL;
        for (int i = 0; i < frames.Length; i++)
        {
            if (frames[i] == null || widths[i] <= 0 || heights[i] <= 0 || frames[i].Length < widths[i] * heights[i] * 4) return PANORAMA_RES_CODE.ERR_FAIL;
        }
        // Each source's strip in the joined image before the panorama ratio: x from its start, its own width and height.
        int n = frames.Length;
        int[] start = new int[n + 1], stripW = new int[n], stripH = new int[n];
        for (int i = 0; i < n; i++)
        {
            stripW[i] = (int)Math.Round(e.InitSizes[i][0] * e.MapRatio);
            stripH[i] = (int)Math.Round(e.InitSizes[i][1] * e.MapRatio);
            start[i + 1] = start[i] + stripW[i];
        }
        GetPanoSize(p, out resultWidth, out resultHeight);
        byte[] dst = new byte[resultWidth * resultHeight * 4];
        double scale = e.PanoRatio;
        for (int y = 0; y < resultHeight; y++)
        {
            double jy = (y + 0.5) / scale;
            int src = 0;
            for (int x = 0; x < resultWidth; x++)
            {
                double jx = (x + 0.5) / scale;
                while (src < n - 1 && jx >= start[src + 1]) src++;
                if (jy >= stripH[src] || stripW[src] == 0) continue;
                int sx = Math.Min(widths[src] - 1, (int)((jx - start[src]) * widths[src] / stripW[src]));
                int sy = Math.Min(heights[src] - 1, (int)(jy * heights[src] / stripH[src]));
                Buffer.BlockCopy(frames[src], (sy * widths[src] + sx) * 4, dst, (y * resultWidth + x) * 4, 4);
            }
        }
        result = dst;
        return PANORAMA_RES_CODE.OK;
    }
}
