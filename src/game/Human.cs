/*
 * A resident with an id, two trait ids and four equipment slots. Because the slots are saved as
 * positions in a shared equipment list, reading them back needs the same list in the same order.
 * Each position is then resolved through that list.
 */
namespace game {
using java.io;
using java.util;
using kairo.unity.util;

public class Human {
    public int id_;
    public int kosei_;
    public int syumi_;
    public Equip[] equip_ = new Equip[4];

    public Human(int id) {
        id_ = id;
    }

    // Equipment is written as its index in the owned list, -1 for an empty slot.
    public void Serialize(OutputStream os, Vector<Equip> equips) {
        StreamUtil.WriteInt(os, id_);
        StreamUtil.WriteInt(os, kosei_);
        StreamUtil.WriteInt(os, syumi_);
        for (int i = 0; i < equip_.Length; i++) {
            StreamUtil.WriteInt(os, equip_[i] == null ? -1 : equips.IndexOf(equip_[i]));
        }
    }

    public static Human Deserialize(InputStream stream, Vector<Equip> equips) {
        Human human = new Human(StreamUtil.ReadInt(stream));
        human.kosei_ = StreamUtil.ReadInt(stream);
        human.syumi_ = StreamUtil.ReadInt(stream);
        for (int i = 0; i < human.equip_.Length; i++) {
            int index = StreamUtil.ReadInt(stream);
            // A negative index, as written for an empty slot, leaves the slot null.
            human.equip_[i] = index < 0 ? null : equips.ElementAt(index);
        }
        return human;
    }
}

}
