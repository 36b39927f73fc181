// Stand-in for the outside CabLib library (a .NET wrapper of Windows' Cabinet API) that the map
// tile (041) calls to pack and unpack its map and icon files: Microsoft Cabinet (.cab) files are
// written and read here in plain C#. Files are stored in one folder without compression; reading
// takes stored folders and MSZIP folders whose blocks stand alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace CabLib
{
    /// <summary>Packs files into a cabinet.</summary>
    public class Compress
    {
        private const int BLOCK = 32768;
        private string m_strTempDirectory;

        /// <summary>Where the work files would go; the cabinet is written in memory, so nothing is put there.</summary>
        public void SetTempDirectory(string strTempDirectory)
        {
            m_strTempDirectory = strTempDirectory;
        }

        /// <summary>
        /// Packs the files of the list (each a string[2]: the file's path, its name in the
        /// cabinet) into one cabinet. bCompress and nSplitSize are taken as given: files are
        /// stored, and a cabinet is never split.
        /// </summary>
        public void CompressFileList(ArrayList fileList, string strCabFile, bool bCompress, int nSplitSize)
        {
            List<string[]> files = new List<string[]>();
            foreach (object o in fileList)
                files.Add((string[])o);

            MemoryStream data = new MemoryStream();
            List<byte[]> contents = new List<byte[]>();
            foreach (string[] f in files)
            {
                byte[] bt = File.ReadAllBytes(f[0]);
                contents.Add(bt);
                data.Write(bt, 0, bt.Length);
            }
            byte[] all = data.ToArray();
            int nBlocks = (all.Length + BLOCK - 1) / BLOCK;

            List<byte[]> names = new List<byte[]>();
            int filesSize = 0;
            foreach (string[] f in files)
            {
                byte[] name = Encoding.UTF8.GetBytes(f[1]);
                names.Add(name);
                filesSize += 16 + name.Length + 1;
            }
            const int headerSize = 36, folderSize = 8;
            int coffFiles = headerSize + folderSize;
            int coffCabStart = coffFiles + filesSize;
            int cbCabinet = coffCabStart + nBlocks * 8 + all.Length;

            using (BinaryWriter w = new BinaryWriter(File.Create(strCabFile)))
            {
                // CFHEADER
                w.Write(Encoding.ASCII.GetBytes("MSCF"));
                w.Write(0u);                        // reserved1
                w.Write((uint)cbCabinet);
                w.Write(0u);                        // reserved2
                w.Write((uint)coffFiles);
                w.Write(0u);                        // reserved3
                w.Write((byte)3); w.Write((byte)1); // version 1.3
                w.Write((ushort)1);                 // cFolders
                w.Write((ushort)files.Count);
                w.Write((ushort)0);                 // flags
                w.Write((ushort)0);                 // setID
                w.Write((ushort)0);                 // iCabinet
                // CFFOLDER
                w.Write((uint)coffCabStart);
                w.Write((ushort)nBlocks);
                w.Write((ushort)0);                 // no compression
                // CFFILE
                uint off = 0;
                DateTime now = DateTime.Now;
                for (int i = 0; i < files.Count; i++)
                {
                    DateTime t = File.GetLastWriteTime(files[i][0]);
                    w.Write((uint)contents[i].Length);
                    w.Write(off);
                    w.Write((ushort)0);             // folder 0
                    w.Write((ushort)(((t.Year - 1980) << 9) | (t.Month << 5) | t.Day));
                    w.Write((ushort)((t.Hour << 11) | (t.Minute << 5) | (t.Second / 2)));
                    bool utf = false;
                    foreach (char c in files[i][1]) if (c > 127) utf = true;
                    w.Write((ushort)(0x20 | (utf ? 0x80 : 0)));   // archive (+ UTF-8 name)
                    w.Write(names[i]);
                    w.Write((byte)0);
                    off += (uint)contents[i].Length;
                }
                // CFDATA
                for (int b = 0; b < nBlocks; b++)
                {
                    int n = Math.Min(BLOCK, all.Length - b * BLOCK);
                    w.Write(0u);                    // no checksum
                    w.Write((ushort)n);
                    w.Write((ushort)n);
                    w.Write(all, b * BLOCK, n);
                }
            }
        }
    }

    /// <summary>Unpacks a cabinet.</summary>
    public class Extract
    {
        /// <summary>Writes every file of the cabinet into the folder (made when missing).</summary>
        public void ExtractFile(string strCabFile, string strDestFolder)
        {
            byte[] cab = File.ReadAllBytes(strCabFile);
            using (BinaryReader r = new BinaryReader(new MemoryStream(cab)))
            {
                if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "MSCF")
                    throw new InvalidDataException("not a cabinet: " + strCabFile);
                r.ReadUInt32(); r.ReadUInt32(); r.ReadUInt32();
                uint coffFiles = r.ReadUInt32();
                r.ReadUInt32(); r.ReadUInt16();
                int cFolders = r.ReadUInt16(), cFiles = r.ReadUInt16(), flags = r.ReadUInt16();
                r.ReadUInt16(); r.ReadUInt16();
                int cbFolderReserve = 0, cbDataReserve = 0;
                if ((flags & 0x0004) != 0)
                {
                    int cbHeader = r.ReadUInt16();
                    cbFolderReserve = r.ReadByte();
                    cbDataReserve = r.ReadByte();
                    r.ReadBytes(cbHeader);
                }
                if ((flags & 0x0001) != 0) { ReadZ(r); ReadZ(r); }
                if ((flags & 0x0002) != 0) { ReadZ(r); ReadZ(r); }

                List<byte[]> folders = new List<byte[]>();
                List<long> folderPos = new List<long>();
                for (int i = 0; i < cFolders; i++)
                {
                    uint start = r.ReadUInt32();
                    int nData = r.ReadUInt16(), type = r.ReadUInt16() & 0x0F;
                    r.ReadBytes(cbFolderReserve);
                    long back = r.BaseStream.Position;
                    r.BaseStream.Position = start;
                    MemoryStream folder = new MemoryStream();
                    for (int b = 0; b < nData; b++)
                    {
                        r.ReadUInt32();
                        int cb = r.ReadUInt16();
                        r.ReadUInt16();
                        r.ReadBytes(cbDataReserve);
                        byte[] block = r.ReadBytes(cb);
                        if (type == 0)
                            folder.Write(block, 0, block.Length);
                        else if (type == 1 && block.Length > 2 && block[0] == 'C' && block[1] == 'K')
                            using (DeflateStream d = new DeflateStream(new MemoryStream(block, 2, block.Length - 2), CompressionMode.Decompress))
                                d.CopyTo(folder);
                        else
                            throw new NotSupportedException("cabinet compression " + type);
                    }
                    folders.Add(folder.ToArray());
                    r.BaseStream.Position = back;
                }

                r.BaseStream.Position = coffFiles;
                Directory.CreateDirectory(strDestFolder);
                for (int i = 0; i < cFiles; i++)
                {
                    int cb = (int)r.ReadUInt32();
                    int off = (int)r.ReadUInt32();
                    int iFolder = r.ReadUInt16();
                    r.ReadUInt16(); r.ReadUInt16();
                    int attribs = r.ReadUInt16();
                    byte[] nameBytes = ReadZ(r);
                    string name = ((attribs & 0x80) != 0 ? Encoding.UTF8 : Encoding.Default).GetString(nameBytes).Replace('\\', Path.DirectorySeparatorChar);
                    string path = Path.Combine(strDestFolder, name);
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                    using (FileStream fs = File.Create(path))
                        fs.Write(folders[iFolder], off, cb);
                }
            }
        }

        private static byte[] ReadZ(BinaryReader r)
        {
            List<byte> bt = new List<byte>();
            byte b;
            while ((b = r.ReadByte()) != 0) bt.Add(b);
            return bt.ToArray();
        }
    }
}
