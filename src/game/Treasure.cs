namespace game {
using java.io;
using kairo.unity.util;

public class Treasure {
    public int itemId_;
    public int num_;

    public void Serialize(OutputStream os) {
        StreamUtil.WriteInt(os, itemId_);
        StreamUtil.WriteInt(os, num_);
    }

    public void Deserialize(InputStream stream) {
        itemId_ = StreamUtil.ReadInt(stream);
        num_ = StreamUtil.ReadInt(stream);
    }
}

}
