// Replacement for the java.io byte streams: in-memory input and output streams.
namespace java.io {
using System.Collections.Generic;

public abstract class InputStream {
    // Next byte 0..255, or -1 at the end.
    public abstract int Read();
}

public abstract class OutputStream {
    public abstract void Write(int b);
}

public class ByteArrayInputStream : InputStream {
    private readonly byte[] data_;
    private int pos_;

    public ByteArrayInputStream(byte[] data) { data_ = data; }

    public override int Read() { return pos_ < data_.Length ? data_[pos_++] : -1; }
}

public class ByteArrayOutputStream : OutputStream {
    private readonly List<byte> data_ = new List<byte>();

    public override void Write(int b) { data_.Add((byte)b); }
    public byte[] ToByteArray() { return data_.ToArray(); }
    public void Close() { }
}

}
