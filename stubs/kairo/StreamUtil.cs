// Replacement for kairo.unity.util.StreamUtil: big-endian primitives and UTF-8 strings over java.io streams.
namespace kairo.unity.util {
using System.IO;
using System.Text;
using java.io;

public class StreamUtil {
    public static void WriteByte(OutputStream os, sbyte v) { os.Write((byte)v); }
    public static void WriteBoolean(OutputStream os, bool v) { os.Write(v ? 1 : 0); }
    public static void WriteInt(OutputStream os, int v) { WriteLong(os, v, 4); }
    public static void WriteLong(OutputStream os, long v) { WriteLong(os, v, 8); }

    // Length in UTF-8 bytes, then the bytes.
    public static void WriteString(OutputStream os, string v) {
        byte[] b = Encoding.UTF8.GetBytes(v);
        WriteInt(os, b.Length);
        foreach (byte x in b) {
            os.Write(x);
        }
    }

    public static sbyte ReadByte(InputStream stream) { return (sbyte)Next(stream); }
    public static bool ReadBoolean(InputStream stream) { return Next(stream) != 0; }
    public static int ReadInt(InputStream stream) { return (int)ReadLong(stream, 4); }
    public static long ReadLong(InputStream stream) { return ReadLong(stream, 8); }

    public static string ReadString(InputStream stream) {
        int n = ReadInt(stream);
        byte[] b = new byte[n];
        for (int i = 0; i < n; i++) {
            b[i] = (byte)Next(stream);
        }
        return Encoding.UTF8.GetString(b);
    }

    private static void WriteLong(OutputStream os, long v, int bytes) {
        for (int i = bytes - 1; i >= 0; i--) {
            os.Write((int)(v >> (i * 8)) & 0xFF);
        }
    }

    private static long ReadLong(InputStream stream, int bytes) {
        long v = 0;
        for (int i = 0; i < bytes; i++) {
            v = (v << 8) | (uint)Next(stream);
        }
        return v;
    }

    private static int Next(InputStream stream) {
        int b = stream.Read();
        if (b < 0) {
            throw new EndOfStreamException();
        }
        return b;
    }
}

}
