// Replacement for kairo.unity.io.Property: a save block of int/long/string/byte[] arrays and child blocks, to bytes and back.
namespace kairo.unity.io {
using System.IO;
using java.io;
using kairo.unity.util;

public class Property {
    private const int MAGIC = 0x50524F50;

    public Property[] pros;
    public int[] ints;
    public long[] lngs;
    public string[] strs;
    public byte[][] bins;

    public Property(int pros, int ints, int lngs, int strs, int bins) {
        this.pros = new Property[pros];
        for (int i = 0; i < pros; i++) {
            this.pros[i] = new Property(0, 0, 0, 0, 0);
        }
        this.ints = new int[ints];
        this.lngs = new long[lngs];
        this.strs = new string[strs];
        for (int i = 0; i < strs; i++) {
            this.strs[i] = "";
        }
        this.bins = new byte[bins][];
        for (int i = 0; i < bins; i++) {
            this.bins[i] = new byte[0];
        }
    }

    public void Load(byte[] data) {
        if (data == null || data.Length < 4) {
            throw new InvalidDataException("not a Property");
        }
        var s = new ByteArrayInputStream(data);
        if (StreamUtil.ReadInt(s) != MAGIC) {
            throw new InvalidDataException("not a Property");
        }
        Property p = Read(s);
        pros = p.pros;
        ints = p.ints;
        lngs = p.lngs;
        strs = p.strs;
        bins = p.bins;
    }

    public byte[] ToByteArray() {
        var os = new ByteArrayOutputStream();
        StreamUtil.WriteInt(os, MAGIC);
        Write(os);
        return os.ToByteArray();
    }

    // Each array is its count and its values.
    private void Write(OutputStream os) {
        StreamUtil.WriteInt(os, pros.Length);
        foreach (Property p in pros) {
            p.Write(os);
        }
        StreamUtil.WriteInt(os, ints.Length);
        foreach (int v in ints) {
            StreamUtil.WriteInt(os, v);
        }
        StreamUtil.WriteInt(os, lngs.Length);
        foreach (long v in lngs) {
            StreamUtil.WriteLong(os, v);
        }
        StreamUtil.WriteInt(os, strs.Length);
        foreach (string v in strs) {
            StreamUtil.WriteString(os, v);
        }
        StreamUtil.WriteInt(os, bins.Length);
        foreach (byte[] v in bins) {
            StreamUtil.WriteInt(os, v.Length);
            foreach (byte b in v) {
                os.Write(b);
            }
        }
    }

    private static Property Read(InputStream s) {
        var p = new Property(0, 0, 0, 0, 0);
        p.pros = new Property[Count(s)];
        for (int i = 0; i < p.pros.Length; i++) {
            p.pros[i] = Read(s);
        }
        p.ints = new int[Count(s)];
        for (int i = 0; i < p.ints.Length; i++) {
            p.ints[i] = StreamUtil.ReadInt(s);
        }
        p.lngs = new long[Count(s)];
        for (int i = 0; i < p.lngs.Length; i++) {
            p.lngs[i] = StreamUtil.ReadLong(s);
        }
        p.strs = new string[Count(s)];
        for (int i = 0; i < p.strs.Length; i++) {
            p.strs[i] = StreamUtil.ReadString(s);
        }
        p.bins = new byte[Count(s)][];
        for (int i = 0; i < p.bins.Length; i++) {
            p.bins[i] = new byte[Count(s)];
            for (int j = 0; j < p.bins[i].Length; j++) {
                p.bins[i][j] = (byte)StreamUtil.ReadByte(s);
            }
        }
        return p;
    }

    private static int Count(InputStream s) {
        int n = StreamUtil.ReadInt(s);
        if (n < 0) {
            throw new InvalidDataException("bad Property count " + n);
        }
        return n;
    }
}

}
