/*
 * Owned equipment: its table row plus a level. It is saved as the row id and the level, and is
 * read back by indexing the given EquipData table.
 */
namespace game {
using java.io;
using kairo.unity.util;
using data;

public class Equip {
    public EquipData equipData_;
    public int level_;

    public Equip(EquipData equipData) {
        equipData_ = equipData;
    }

    public void Serialize(OutputStream os) {
        StreamUtil.WriteInt(os, equipData_.id_);
        StreamUtil.WriteInt(os, level_);
    }

    public static Equip Deserialize(InputStream stream, EquipData[] table) {
        Equip equip = new Equip(table[StreamUtil.ReadInt(stream)]);
        equip.level_ = StreamUtil.ReadInt(stream);
        return equip;
    }
}

}
