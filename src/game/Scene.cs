/*
 * The saved view rectangle, written and read as four ints in x, y, width, height order. NewGame
 * sets the size to 480 by 480.
 */
namespace game {
using java.io;
using kairo.unity.util;

public class Scene {
    public int viewX_;
    public int viewY_;
    public int viewW_;
    public int viewH_;

    public void Serialize(OutputStream os) {
        StreamUtil.WriteInt(os, viewX_);
        StreamUtil.WriteInt(os, viewY_);
        StreamUtil.WriteInt(os, viewW_);
        StreamUtil.WriteInt(os, viewH_);
    }

    public void Deserialize(InputStream stream) {
        viewX_ = StreamUtil.ReadInt(stream);
        viewY_ = StreamUtil.ReadInt(stream);
        viewW_ = StreamUtil.ReadInt(stream);
        viewH_ = StreamUtil.ReadInt(stream);
    }
}

}
