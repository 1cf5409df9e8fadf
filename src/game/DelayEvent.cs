/*
 * A saved pair of an event id and a time, written as an int then a long and read back in that same
 * order.
 */
namespace game {
using java.io;
using kairo.unity.util;

public class DelayEvent {
    public int eventId_;
    public long time_;

    public void Serialize(OutputStream os) {
        StreamUtil.WriteInt(os, eventId_);
        StreamUtil.WriteLong(os, time_);
    }

    public void Deserialize(InputStream stream) {
        eventId_ = StreamUtil.ReadInt(stream);
        time_ = StreamUtil.ReadLong(stream);
    }
}

}
