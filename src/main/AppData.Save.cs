/*
 * LoadSystem reads the system settings record, or builds a preset one when reading throws. NewGame
 * starts a fresh Property with the player name and START_MONEY. LoadGame reads a slot's Property
 * and rebuilds the game objects from its binary blocks in save_.bins. Blocks are read through
 * helpers: ReadList for count-prefixed lists, ReadTable for master tables and ReadInts for
 * length-prefixed int arrays. Blocks that refer to others are read after them: equipment before
 * humans, and battle humans before residents.
 */
namespace main {
using System;
using java.io;
using java.util;
using kairo.unity.io;
using kairo.unity.util;
using game;
using data;
using system;

public partial class AppData {
    /// <summary>
    /// Property sizes shared by NewGame and LoadGame; defSaveB_ gives bins 0 to 36, and LoadGame
    /// reads up to index 36.
    /// </summary>
    public const int defSaveP_ = 1;
    public const int defSaveI_ = 50;
    public const int defSaveL_ = 9;
    public const int defSaveS_ = 4;
    public const int defSaveB_ = 37;
    private const int START_MONEY = 1000;
    // eventNum_ is indexed by event id.
    private const int EVENT_NUM = 512;

    public SecureLong money_;
    public SecureInt researchPoint_;
    public SecureInt friendPoint_;
    public SecureInt stamina_;
    public SecureInt staminaSecond_;
    public SecureInt rank_;
    public SecureInt exp_;
    public Vector<Human> humans_;
    public Vector<Equip> equips_;
    public Equip robotEquip_;
    public KichiEquipData[] kichiEquips_;
    public Vector<Treasure> treasures_;
    public Vector<int[]> reward_equip_list_;
    public Vector<int[]> reward_sennou_list_;
    public Vector<int[]> reward_kaizou_list_;
    public Vector[] battleBonusLog_;
    public StageMap stageMap_;
    public Vector<StageHuman> battleHumans_;
    public Vector<StageHuman> battleResidents_;
    public Vector<Human>[] editResidents_;
    public StageData currentStage_;
    public int _effAutoSave;
    public int buildPopupFrame_;
    public string buildPopupText_;
    public Vector effect_;
    public Vector effectStageMap_;
    public Vector destructSmokes_;
    public Vector<int[]> buildEffects_;
    public Scene scene_;
    public Vector delayEvents_;
    public Vector strTable_;
    public int[] eventNum_;
    public int[] haveChipModels_;
    public int currentSaveSlot_;
    public int saveLine_;

    public void LoadSystem() {
        try {
            sysSave_ = NewSystemSave();
            sysSave_.Load(RecordStore.ReadRecord(1, 1));
        } catch (Exception) {
            // A new Property is built again so nothing half-read from the failed load remains.
            sysSave_ = NewSystemSave();
            sysSave_.ints[6] = -1;
            sysSave_.ints[3] = 3;
            sysSave_.ints[4] = 3;
        }
    }

    private static Property NewSystemSave() {
        return new Property(0, 20, 4, 8, 4);
    }

    public void NewGame(int slot, string name) {
        save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
        save_.strs[0] = name;
        save_.lngs[0] = START_MONEY;
        currentSaveSlot_ = slot;
        NewVariable();
        NewData();
        scene_ = new Scene { viewW_ = 480, viewH_ = 480 };
        delayEvents_ = new Vector();
        // One count per chip model id, so the master tables must be loaded before NewGame.
        haveChipModels_ = new int[chipModels_.Length];
        eventNum_ = new int[EVENT_NUM];
        OnSaveGame(false);
    }

    /// <summary>
    /// Reads back what OnSaveGame wrote, block by block, over the tables as NewData leaves them.
    /// Throws when the record is missing or is not a Property.
    /// </summary>
    public void LoadGame(int slot, bool backup) {
        Property save = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
        // Slot n reads record 1 + n of store 0, so slot 0 reads record 1; the backup reads record
        // 3.
        save.Load(RecordStore.ReadRecord(0, backup ? 3 : 1 + slot));
        // save_ is replaced only after Load returns, so a failed read leaves the current save in
        // place.
        save_ = save;
        currentSaveSlot_ = slot;
        eventNum_ = save_.pros[0].ints;
        NewData();
        NewVariable();
        strTable_ = new Vector();
        ReadList(1, s => strTable_.AddElement(StreamUtil.ReadString(s)));
        // Rows are read in table order with null slots skipped, so the master tables must have the
        // same shape as when the game was saved.
        ReadTable(4, characters_, (d, s) => d.Deserialize(s));
        ReadTable(5, chipModels_, (d, s) => d.Deserialize(s));
        ReadTable(6, clothData_, (d, s) => d.Deserialize(s));
        ReadTable(7, combinationData_, (d, s) => d.Deserialize(s));
        ReadTable(8, companyData_, (d, s) => d.Deserialize(s));
        ReadTable(9, companySkillData_, (d, s) => d.Deserialize(s));
        ReadTable(10, equipData_, (d, s) => d.Deserialize(s));
        ReadTable(11, itemData_, (d, s) => d.Deserialize(s));
        ReadTable(12, kichiEquipData_, (d, s) => d.Deserialize(s));
        ReadTable(13, sozaiData_, (d, s) => d.Deserialize(s));
        ReadTable(14, stageData_, (d, s) => d.Deserialize(s));
        ReadTable(15, stageShopData_, (d, s) => d.Deserialize(s));
        ReadTable(16, syouhinData_, (d, s) => d.Deserialize(s));
        ReadTable(17, syumiData_, (d, s) => d.Deserialize(s));
        ReadTable(18, teamBattleData_, (d, s) => d.Deserialize(s));
        ReadTable(19, teamPatrolData_, (d, s) => d.Deserialize(s));
        ReadTable(20, zissekiData_, (d, s) => d.Deserialize(s));
        ReadTable(21, yuudouTextData_, (d, s) => d.Deserialize(s));
        ReadTable(22, fukubikiData_, (d, s) => d.Deserialize(s));
        // Equipment comes before humans, because each human's slots are positions in equips_.
        ReadList(25, s => equips_.AddElement(Equip.Deserialize(s, equipData_)));
        ReadList(23, s => humans_.AddElement(Human.Deserialize(s, equips_)));
        scene_ = new Scene();
        scene_.Deserialize(BinStream(24));
        // An empty block 26 means no stage map was saved, and stageMap_ is not set here.
        if (save_.bins[26].Length > 0) {
            stageMap_ = new StageMap(null);
            stageMap_.Deserialize(BinStream(26));
        }
        ReadList(27, s => {
            StageHuman human = new StageHuman(null);
            human.Deserialize(s);
            battleHumans_.AddElement(human);
        });
        // Residents are saved as ids and matched against battleHumans_, which block 27 has just
        // filled; an id with no match adds null.
        ReadList(28, s => battleResidents_.AddElement(FindById(battleHumans_, StreamUtil.ReadInt(s), h => h.id_)));
        InputStream stream = BinStream(29);
        // Block 29 holds a group count, then for each group a member count and that many human
        // ids.
        editResidents_ = new Vector<Human>[StreamUtil.ReadInt(stream)];
        for (int i = 0; i < editResidents_.Length; i++) {
            editResidents_[i] = new Vector<Human>();
            for (int n = StreamUtil.ReadInt(stream); n > 0; n--) {
                editResidents_[i].AddElement(FindById(humans_, StreamUtil.ReadInt(stream), h => h.id_));
            }
        }
        stream = BinStream(30);
        // Block 30 holds a slot count, then one id per slot, with -1 for an empty slot.
        kichiEquips_ = new KichiEquipData[StreamUtil.ReadInt(stream)];
        for (int i = 0; i < kichiEquips_.Length; i++) {
            int id = StreamUtil.ReadInt(stream);
            kichiEquips_[i] = id < 0 ? null : kichiEquipData_[id];
        }
        int stageId = StreamUtil.ReadInt(BinStream(31));
        currentStage_ = stageId < 0 ? null : stageData_[stageId];
        ReadList(32, s => {
            Treasure treasure = new Treasure();
            treasure.Deserialize(s);
            treasures_.AddElement(treasure);
        });
        ReadList(33, s => reward_equip_list_.AddElement(ReadInts(s)));
        ReadList(34, s => reward_sennou_list_.AddElement(ReadInts(s)));
        ReadList(35, s => reward_kaizou_list_.AddElement(ReadInts(s)));
        stream = BinStream(36);
        // Block 36 holds a log count, then per log an entry count and that many length-prefixed
        // int arrays.
        battleBonusLog_ = new Vector[StreamUtil.ReadInt(stream)];
        for (int i = 0; i < battleBonusLog_.Length; i++) {
            battleBonusLog_[i] = new Vector();
            for (int n = StreamUtil.ReadInt(stream); n > 0; n--) {
                battleBonusLog_[i].AddElement(ReadInts(stream));
            }
        }
        // These are chip model counts by id, in the length-then-values form IntToByteArray writes.
        haveChipModels_ = ReadInts(BinStream(3));
        delayEvents_ = new Vector();
        ReadList(2, s => {
            DelayEvent ev = new DelayEvent();
            ev.Deserialize(s);
            delayEvents_.AddElement(ev);
        });
        // ints[42] is the robot's position in equips_, or -1 for none; it is read only after
        // equips_ is filled.
        robotEquip_ = save_.ints[42] < 0 ? null : equips_.ElementAt(save_.ints[42]);
    }

    private InputStream BinStream(int bin) {
        // Each call starts a new stream at the beginning of the block.
        return new ByteArrayInputStream(save_.bins[bin]);
    }

    private void ReadList(int bin, Action<InputStream> readOne) {
        InputStream stream = BinStream(bin);
        // All items share one stream, so readOne must consume exactly one item's bytes.
        for (int n = StreamUtil.ReadInt(stream); n > 0; n--) {
            readOne(stream);
        }
    }

    // The block's count includes null slots, which were written as no bytes.
    private void ReadTable<T>(int bin, T[] table, Action<T, InputStream> read) where T : class {
        InputStream stream = BinStream(bin);
        StreamUtil.ReadInt(stream);
        for (int i = 0; i < table.Length; i++) {
            if (table[i] != null) {
                read(table[i], stream);
            }
        }
    }

    private static T FindById<T>(Vector<T> list, int id, Func<T, int> idOf) {
        for (int i = 0; i < list.Size(); i++) {
            if (idOf(list.ElementAt(i)) == id) {
                return list.ElementAt(i);
            }
        }
        // With no match, a reference type gives null.
        return default(T);
    }

    private static int[] ReadInts(InputStream stream) {
        int[] values = new int[StreamUtil.ReadInt(stream)];
        for (int i = 0; i < values.Length; i++) {
            values[i] = StreamUtil.ReadInt(stream);
        }
        return values;
    }

    public void SerializeHumans(OutputStream os, Vector<Human> humans) {
        StreamUtil.WriteInt(os, humans.Size());
        for (int i = 0; i < humans.Size(); i++) {
            humans.ElementAt(i).Serialize(os, equips_);
        }
    }

    // Length then values, read back by ReadInts.
    public byte[] IntToByteArray(int[] values) {
        ByteArrayOutputStream os = new ByteArrayOutputStream();
        StreamUtil.WriteInt(os, values.Length);
        for (int i = 0; i < values.Length; i++) {
            StreamUtil.WriteInt(os, values[i]);
        }
        return os.ToByteArray();
    }

    public long GetTimeMillis() {
        // Milliseconds since the Unix epoch in UTC, so the result does not depend on the local
        // time zone.
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

}
