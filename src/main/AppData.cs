/*
 * Resets the game's data tables and runtime state for a new game, and writes all of it into one
 * save record. NewData calls NewGame on each non-null entry of the data tables and rebuilds
 * equips_ from the reset equipment data. NewVariable wraps the counters read from save_ and
 * empties the per-session collections. OnSaveGame works in the other direction: it writes those
 * counters back to the same save_ slots, serializes each table and collection into its own
 * save_.bins entry, and writes save_ to the RecordStore record for the current slot. It then
 * updates the slot's summary in sysSave_ and clears the bins.
 */
namespace main {
using System;
using java.util;
using kairo.unity.io;
using kairo.unity.util;
using kairo.unity.ui;
using kairo.common.cfg;
using game;
using data;
using system;

public partial class AppData : SaveRecorder {
    /// <summary>
    /// Each loop skips null slots, so the data arrays may have gaps. The order of the loops matters
    /// in two places, noted below: the equipment rebuild and the final clearing of chip flags.
    /// </summary>
    public void NewData() {
        for (int i = 0; i < chipModels_.Length; i++) {
            if (chipModels_[i] != null) {
                chipModels_[i].NewGame();
            }
        }
        // NewGame runs before level_ is read, so the comparison uses the item's reset level. If
        // the item's level_ is at or below save_.ints[19], the item is passed to SetFindItem with
        // false. For example, if ints[19] is 3, an item whose reset level is 2 is affected and one
        // whose level is 5 is not.
        for (int i = 0; i < itemData_.Length; i++) {
            ItemData item = itemData_[i];
            if (item == null) {
                continue;
            }
            item.NewGame();
            if (item.level_ <= save_.ints[19]) {
                SetFindItem(i, false);
            }
        }
        for (int i = 0; i < syumiData_.Length; i++) {
            SyumiData syumi = syumiData_[i];
            if (syumi != null) {
                syumi.NewGame();
            }
        }
        for (int i = 0; i < koseiData_.Length; i++) {
            KoseiData kosei = koseiData_[i];
            if (kosei != null) {
                kosei.NewGame();
            }
        }
        for (int i = 0; i < clothData_.Length; i++) {
            ClothData cloth = clothData_[i];
            if (cloth != null) {
                cloth.NewGame();
            }
        }
        for (int i = 0; i < characters_.Length; i++) {
            Character character = characters_[i];
            if (character != null) {
                character.NewGame();
            }
        }
        for (int i = 0; i < mapData_.Length; i++) {
            MapData map = mapData_[i];
            if (map != null) {
                map.NewGame();
            }
        }
        for (int i = 0; i < sozaiData_.Length; i++) {
            SozaiData sozai = sozaiData_[i];
            if (sozai != null) {
                sozai.NewGame();
            }
        }
        for (int i = 0; i < syouhinData_.Length; i++) {
            SyouhinData syouhin = syouhinData_[i];
            if (syouhin != null) {
                syouhin.NewGame();
            }
        }
        for (int i = 0; i < equipData_.Length; i++) {
            EquipData equip = equipData_[i];
            if (equip != null) {
                equip.NewGame();
            }
        }
        // Runs after the equipData_ loop above has called NewGame, so Check(1) tests the reset
        // state. One Equip is added for each non-null entry that passes the check. Any equips_
        // list left from the previous game is discarded.
        equips_ = new Vector<Equip>();
        for (int i = 0; i < equipData_.Length; i++) {
            EquipData equipData = equipData_[i];
            if (equipData == null) {
                continue;
            }
            if (!equipData.Check(1)) {
                continue;
            }
            Equip equip = new Equip(equipData);
            equips_.AddElement(equip);
        }
        for (int i = 0; i < stageData_.Length; i++) {
            StageData stage = stageData_[i];
            if (stage != null) {
                stage.NewGame();
            }
        }
        for (int i = 0; i < stageGroupData_.Length; i++) {
            StageGroupData stageGroup = stageGroupData_[i];
            if (stageGroup != null) {
                stageGroup.NewGame();
            }
        }
        for (int i = 0; i < stageShopData_.Length; i++) {
            StageShopData stageShop = stageShopData_[i];
            if (stageShop != null) {
                stageShop.NewGame();
            }
        }
        for (int i = 0; i < kichiEquipData_.Length; i++) {
            KichiEquipData equip = kichiEquipData_[i];
            if (equip != null) {
                equip.NewGame();
            }
        }
        for (int i = 0; i < companyData_.Length; i++) {
            CompanyData company = companyData_[i];
            if (company != null) {
                company.NewGame();
            }
        }
        for (int i = 0; i < companySkillData_.Length; i++) {
            CompanySkillData skill = companySkillData_[i];
            if (skill != null) {
                skill.NewGame();
            }
        }
        for (int i = 0; i < teamBattleData_.Length; i++) {
            TeamBattleData team = teamBattleData_[i];
            if (team != null) {
                team.NewGame();
            }
        }
        for (int i = 0; i < teamPatrolData_.Length; i++) {
            TeamPatrolData team = teamPatrolData_[i];
            if (team != null) {
                team.NewGame();
            }
        }
        for (int i = 0; i < combinationData_.Length; i++) {
            CombinationData combination = combinationData_[i];
            if (combination != null) {
                combination.NewGame();
            }
        }
        for (int i = 0; i < rouletteData_.Length; i++) {
            RouletteData roulette = rouletteData_[i];
            if (roulette != null) {
                roulette.NewGame();
            }
        }
        for (int i = 0; i < zissekiData_.Length; i++) {
            ZissekiData zisseki = zissekiData_[i];
            if (zisseki != null) {
                zisseki.NewGame();
            }
        }
        for (int i = 0; i < yuudouTextData_.Length; i++) {
            YuudouTextData yuudou = yuudouTextData_[i];
            if (yuudou != null) {
                yuudou.NewGame();
            }
        }
        // Runs after every other reset, so any new_ flag set on a chip model during the NewGame
        // calls above is still cleared to false.
        for (int i = 0; i < chipModels_.Length; i++) {
            if (chipModels_[i] != null) {
                chipModels_[i].new_ = false;
            }
        }
    }

    /// <summary>
    /// Reads money, research points, friend points, stamina, stamina seconds, rank and exp from the
    /// same save_ indexes that OnSaveGame writes them back to. If an index is changed here, it must
    /// be changed there as well, or the value will not round-trip.
    /// </summary>
    public void NewVariable() {
        money_ = new SecureLong(save_.lngs[0]);
        researchPoint_ = new SecureInt(save_.ints[17]);
        friendPoint_ = new SecureInt(save_.ints[34]);
        stamina_ = new SecureInt(save_.ints[24]);
        staminaSecond_ = new SecureInt(save_.ints[25]);
        rank_ = new SecureInt(save_.ints[22]);
        exp_ = new SecureInt(save_.ints[23]);
        humans_ = new Vector<Human>();
        buildPopupFrame_ = 0;
        buildPopupText_ = null;
        effect_ = new java.util.Vector();
        effectStageMap_ = new java.util.Vector();
        destructSmokes_ = new java.util.Vector();
        buildEffects_ = new Vector<int[]>();
        // Builds five slots with fixed table entries. Slots 1 and 2 stay null, and OnSaveGame
        // writes -1 for them. The mapping is: slot 0 gets entry 3, slot 3 gets entry 0, and slot 4
        // gets entry 2.
        kichiEquips_ = new KichiEquipData[5];
        kichiEquips_[0] = kichiEquipData_[3];
        kichiEquips_[3] = kichiEquipData_[0];
        kichiEquips_[4] = kichiEquipData_[2];
        equips_ = new Vector<Equip>();
        robotEquip_ = null;
        treasures_ = new Vector<Treasure>();
        reward_equip_list_ = new Vector<int[]>();
        reward_sennou_list_ = new Vector<int[]>();
        reward_kaizou_list_ = new Vector<int[]>();
        // Zero-length arrays, so a save made right after this step writes a count of 0 for the
        // bonus log and for the edit residents.
        battleBonusLog_ = new Vector[0];
        stageMap_ = null;
        battleHumans_ = new Vector<StageHuman>();
        battleResidents_ = new Vector<StageHuman>();
        editResidents_ = new Vector<Human>[0];
        currentStage_ = null;
        // OnSaveGame sets this counter to 20 when a save starts, and it is reset to 0 here.
        _effAutoSave = 0;
    }

    /// <summary>
    /// A manual save. Unlike AutoSave, it is never skipped by the save_.ints[49] check.
    /// </summary>
    public void OnSaveGame() {
        this.OnSaveGame(false);
    }

    /// <summary>
    /// Same save path as OnSaveGame(), but marked as automatic so the check on save_.ints[49] can
    /// skip it.
    /// </summary>
    public void AutoSave() {
        this.OnSaveGame(true);
    }

    /// <summary>
    /// Has three phases: copy record 1 to record 3 if it parses; fill save_ and write it to record
    /// 1 + currentSaveSlot_; then update sysSave_ and empty save_.bins. Exceptions in the main
    /// phase are logged, not thrown, so a failed save returns normally. saveLine_ then shows the
    /// last stage that was reached.
    /// </summary>
    public override void OnSaveGame(bool auto) {
        // An automatic save returns here without doing anything when save_.ints[49] is 1. Manual
        // saves pass this check.
        if(save_.ints[49] == 1 && auto) {
            return;
        }
        // Set before any I/O, so it is set even if the save later fails.
        _effAutoSave = 20;
        RecordStore rs0 = null;
        // The record is parsed into a Property only to check it. If ReadRecord or Load throws, the
        // empty catch skips WriteRecord and the save continues, leaving record 3 unchanged. Record
        // 1 is read no matter which slot is current.
        try {
            rs0 = RecordStore.OpenRecordStore(0);
            byte[] data = rs0.ReadRecord(1);
            Property save0 = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
            save0.Load(data);
            rs0.WriteRecord(3, data);
        } catch(Exception) {
        } finally {
            if(rs0 != null) {
                rs0.CloseRecordStore();
            }
            rs0 = null;
        }
        java.io.ByteArrayOutputStream deos = null;
        try {
            // saveLine_ goes up by 10 before each stage. The finally block logs it when
            // Config.PRINT is set, which tells you how far the save got before an exception.
            saveLine_ = 0;
            // The same constant 203 is written into save_ and into sysSave_.
            save_.ints[20] = 203;
            sysSave_.ints[18] = 203;
            // These writes mirror NewVariable, so the counters are read back from the same indexes
            // when a game is set up.
            save_.lngs[0] = money_.Get();
            save_.ints[17] = researchPoint_.Get();
            save_.ints[34] = friendPoint_.Get();
            save_.ints[24] = stamina_.Get();
            save_.ints[25] = staminaSecond_.Get();
            save_.ints[22] = rank_.Get();
            save_.ints[23] = exp_.Get();
            saveLine_ = 10;
            save_.pros[0].ints = eventNum_;
            saveLine_ = 20;
            // Emptied before the other sections are serialized and written to bins[1] after them.
            // Any string added to it between these points is stored in the same save.
            strTable_ = new java.util.Vector();
            saveLine_ = 30;
            // Each table section has the same layout: the array length as an int, then one
            // Serialize call per non-null entry. Null entries write nothing but are still included
            // in the count, so a reader must know which slots are null.
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, characters_.Length);
            for(int i = 0; i < characters_.Length; i++) {
                Character character = characters_[i];
                if(character != null) {
                    character.Serialize(deos);
                }
            }
            save_.bins[4] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 40;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, chipModels_.Length);
            for(int i = 0; i < chipModels_.Length; i++) {
                ChipModel chip = chipModels_[i];
                if(chip != null) {
                    chip.Serialize(deos);
                }
            }
            save_.bins[5] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 50;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, clothData_.Length);
            for(int i = 0; i < clothData_.Length; i++) {
                ClothData cloth = clothData_[i];
                if(cloth != null) {
                    cloth.Serialize(deos);
                }
            }
            save_.bins[6] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 60;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, combinationData_.Length);
            for(int i = 0; i < combinationData_.Length; i++) {
                CombinationData combination = combinationData_[i];
                if(combination != null) {
                    combination.Serialize(deos);
                }
            }
            save_.bins[7] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 70;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, companyData_.Length);
            for(int i = 0; i < companyData_.Length; i++) {
                CompanyData company = companyData_[i];
                if(company != null) {
                    company.Serialize(deos);
                }
            }
            save_.bins[8] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 80;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, companySkillData_.Length);
            for(int i = 0; i < companySkillData_.Length; i++) {
                CompanySkillData skill = companySkillData_[i];
                if(skill != null) {
                    skill.Serialize(deos);
                }
            }
            save_.bins[9] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 90;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, equipData_.Length);
            for(int i = 0; i < equipData_.Length; i++) {
                EquipData equip = equipData_[i];
                if(equip != null) {
                    equip.Serialize(deos);
                }
            }
            save_.bins[10] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 100;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, itemData_.Length);
            for(int i = 0; i < itemData_.Length; i++) {
                ItemData item = itemData_[i];
                if(item != null) {
                    item.Serialize(deos);
                }
            }
            save_.bins[11] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 110;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, kichiEquipData_.Length);
            for(int i = 0; i < kichiEquipData_.Length; i++) {
                KichiEquipData kichiEquip = kichiEquipData_[i];
                if(kichiEquip != null) {
                    kichiEquip.Serialize(deos);
                }
            }
            save_.bins[12] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 120;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, sozaiData_.Length);
            for(int i = 0; i < sozaiData_.Length; i++) {
                SozaiData sozai = sozaiData_[i];
                if(sozai != null) {
                    sozai.Serialize(deos);
                }
            }
            save_.bins[13] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 130;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, stageData_.Length);
            for(int i = 0; i < stageData_.Length; i++) {
                StageData stage = stageData_[i];
                if(stage != null) {
                    stage.Serialize(deos);
                }
            }
            save_.bins[14] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 140;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, stageShopData_.Length);
            for(int i = 0; i < stageShopData_.Length; i++) {
                StageShopData stageShop = stageShopData_[i];
                if(stageShop != null) {
                    stageShop.Serialize(deos);
                }
            }
            save_.bins[15] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 150;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, syouhinData_.Length);
            for(int i = 0; i < syouhinData_.Length; i++) {
                SyouhinData syouhin = syouhinData_[i];
                if(syouhin != null) {
                    syouhin.Serialize(deos);
                }
            }
            save_.bins[16] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 160;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, syumiData_.Length);
            for(int i = 0; i < syumiData_.Length; i++) {
                SyumiData syumi = syumiData_[i];
                if(syumi != null) {
                    syumi.Serialize(deos);
                }
            }
            save_.bins[17] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 170;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, teamBattleData_.Length);
            for(int i = 0; i < teamBattleData_.Length; i++) {
                TeamBattleData team = teamBattleData_[i];
                if(team != null) {
                    team.Serialize(deos);
                }
            }
            save_.bins[18] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 180;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, teamPatrolData_.Length);
            for(int i = 0; i < teamPatrolData_.Length; i++) {
                TeamPatrolData team = teamPatrolData_[i];
                if(team != null) {
                    team.Serialize(deos);
                }
            }
            save_.bins[19] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 190;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, zissekiData_.Length);
            for(int i = 0; i < zissekiData_.Length; i++) {
                ZissekiData zisseki = zissekiData_[i];
                if(zisseki != null) {
                    zisseki.Serialize(deos);
                }
            }
            save_.bins[20] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 200;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, yuudouTextData_.Length);
            for(int i = 0; i < yuudouTextData_.Length; i++) {
                YuudouTextData yuudou = yuudouTextData_[i];
                if(yuudou != null) {
                    yuudou.Serialize(deos);
                }
            }
            save_.bins[21] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 210;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, fukubikiData_.Length);
            for(int i = 0; i < fukubikiData_.Length; i++) {
                FukubikiData fukubiki = fukubikiData_[i];
                if(fukubiki != null) {
                    fukubiki.Serialize(deos);
                }
            }
            save_.bins[22] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 220;
            deos = new java.io.ByteArrayOutputStream();
            // Unlike the table arrays, equips_ holds no nulls: every element is serialized, and
            // the count equals the number of records.
            StreamUtil.WriteInt(deos, equips_.Size());
            for(int i = 0; i < equips_.Size(); i++) {
                Equip equip = equips_.ElementAt(i);
                equip.Serialize(deos);
            }
            save_.bins[25] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 230;
            deos = new java.io.ByteArrayOutputStream();
            // Section order does not follow bin index order: bins[25] is written before bins[23]
            // and bins[24]. Only the index each section lands in matters.
            SerializeHumans(deos, humans_);
            save_.bins[23] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 240;
            deos = new java.io.ByteArrayOutputStream();
            // scene_ is serialized without a null check. If it is null, the exception jumps to the
            // catch and nothing is written to the record.
            scene_.Serialize(deos);
            save_.bins[24] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 250;
            deos = new java.io.ByteArrayOutputStream();
            // When no stage map exists, bins[26] is set to an empty byte array, not left with old
            // content.
            if(stageMap_ != null) {
                stageMap_.Serialize(deos);
            }
            save_.bins[26] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 260;
            deos = new java.io.ByteArrayOutputStream();
            // A null list is saved as a count of 0, so on reload it looks the same as an empty
            // list.
            if(battleHumans_ == null) {
                StreamUtil.WriteInt(deos, 0);
            } else {
                StreamUtil.WriteInt(deos, battleHumans_.Size());
                for(int i = 0; i < battleHumans_.Size(); i++) {
                    StageHuman human = battleHumans_.ElementAt(i);
                    human.Serialize(deos);
                }
            }
            save_.bins[27] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 270;
            deos = new java.io.ByteArrayOutputStream();
            // Only each resident's id_ is stored here, not the full object. For example, two
            // residents with ids 7 and 9 give the ints 2, 7, 9.
            if(battleResidents_ == null) {
                StreamUtil.WriteInt(deos, 0);
            } else {
                StreamUtil.WriteInt(deos, battleResidents_.Size());
                for(int i = 0; i < battleResidents_.Size(); i++) {
                    StageHuman resident = battleResidents_.ElementAt(i);
                    StreamUtil.WriteInt(deos, resident.id_);
                }
            }
            save_.bins[28] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 280;
            deos = new java.io.ByteArrayOutputStream();
            // For each group, writes its size and then its members' id_ values. With the
            // zero-length array from NewVariable, only the count 0 is written.
            StreamUtil.WriteInt(deos, editResidents_.Length);
            for(int i = 0; i < editResidents_.Length; i++) {
                Vector<Human> residents = editResidents_[i];
                StreamUtil.WriteInt(deos, residents.Size());
                for(int j = 0; j < residents.Size(); j++) {
                    Human resident = residents.ElementAt(j);
                    StreamUtil.WriteInt(deos, resident.id_);
                }
            }
            save_.bins[29] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 290;
            deos = new java.io.ByteArrayOutputStream();
            // Writes one id per slot, with -1 for an empty slot. After NewVariable the five values
            // are the ids of table entries 3, -1, -1, 0 and 2.
            StreamUtil.WriteInt(deos, kichiEquips_.Length);
            for(int i = 0; i < kichiEquips_.Length; i++) {
                if(kichiEquips_[i] == null) {
                    StreamUtil.WriteInt(deos, -1);
                } else {
                    StreamUtil.WriteInt(deos, kichiEquips_[i].id_);
                }
            }
            save_.bins[30] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 300;
            deos = new java.io.ByteArrayOutputStream();
            // Saved as the stage id_, or -1 when no stage is current.
            int currentStageId = -1;
            if(currentStage_ != null) {
                currentStageId = currentStage_.id_;
            }
            StreamUtil.WriteInt(deos, currentStageId);
            save_.bins[31] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 310;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, treasures_.Size());
            for(int i = 0; i < treasures_.Size(); i++) {
                Treasure tre = treasures_.ElementAt(i);
                tre.Serialize(deos);
            }
            save_.bins[32] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 320;
            deos = new java.io.ByteArrayOutputStream();
            // Each reward entry is written as its own length followed by its ints, so entries can
            // have different lengths. For example, {4, 10} is written as 2, 4, 10.
            StreamUtil.WriteInt(deos, reward_equip_list_.Size());
            for(int i = 0; i < reward_equip_list_.Size(); i++) {
                int[] ints = reward_equip_list_.ElementAt(i);
                StreamUtil.WriteInt(deos, ints.Length);
                for(int j = 0; j < ints.Length; j++) {
                    StreamUtil.WriteInt(deos, ints[j]);
                }
            }
            save_.bins[33] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 330;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, reward_sennou_list_.Size());
            for(int i = 0; i < reward_sennou_list_.Size(); i++) {
                int[] ints = reward_sennou_list_.ElementAt(i);
                StreamUtil.WriteInt(deos, ints.Length);
                for(int j = 0; j < ints.Length; j++) {
                    StreamUtil.WriteInt(deos, ints[j]);
                }
            }
            save_.bins[34] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 340;
            deos = new java.io.ByteArrayOutputStream();
            StreamUtil.WriteInt(deos, reward_kaizou_list_.Size());
            for(int i = 0; i < reward_kaizou_list_.Size(); i++) {
                int[] ints = reward_kaizou_list_.ElementAt(i);
                StreamUtil.WriteInt(deos, ints.Length);
                for(int j = 0; j < ints.Length; j++) {
                    StreamUtil.WriteInt(deos, ints[j]);
                }
            }
            save_.bins[35] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 350;
            deos = new java.io.ByteArrayOutputStream();
            // Three levels of nesting: the number of logs, then for each log its entry count, then
            // for each int[] entry its length and values. The cast assumes every element is an
            // int[]; any other type throws and ends the save in the catch.
            StreamUtil.WriteInt(deos, battleBonusLog_.Length);
            for(int i = 0; i < battleBonusLog_.Length; i++) {
                Vector<object> battleBonusLog = battleBonusLog_[i];
                StreamUtil.WriteInt(deos, battleBonusLog.Size());
                for(int j = 0; j < battleBonusLog.Size(); j++) {
                    int[] bonusLog = (int[])battleBonusLog.ElementAt(j);
                    StreamUtil.WriteInt(deos, bonusLog.Length);
                    for(int k = 0; k < bonusLog.Length; k++) {
                        StreamUtil.WriteInt(deos, bonusLog[k]);
                    }
                }
            }
            save_.bins[36] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 360;
            // Converted with IntToByteArray rather than a stream, so this bin has no count prefix
            // written here.
            save_.bins[3] = IntToByteArray(haveChipModels_);
            saveLine_ = 370;
            deos = new java.io.ByteArrayOutputStream();
            // Each element is cast to DelayEvent before it is serialized, so any other element
            // type throws.
            StreamUtil.WriteInt(deos, delayEvents_.Size());
            for(int i = 0; i < delayEvents_.Size(); i++) {
                DelayEvent ev = (DelayEvent)delayEvents_.ElementAt(i);
                ev.Serialize(deos);
            }
            save_.bins[2] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 380;
            deos = new java.io.ByteArrayOutputStream();
            // Written near the end so it includes the strings collected since strTable_ was
            // emptied above.
            StreamUtil.WriteInt(deos, strTable_.Size());
            for(int i = 0; i < strTable_.Size(); i++) {
                StreamUtil.WriteString(deos, (string)strTable_.ElementAt(i));
            }
            save_.bins[1] = deos.ToByteArray();
            deos.Close();
            saveLine_ = 390;
            // The robot equipment is saved as its position in equips_, or -1 when there is none.
            // With Vector semantics, IndexOf also returns -1 if robotEquip_ is no longer in the
            // list.
            if(robotEquip_ != null) {
                save_.ints[42] = equips_.IndexOf(robotEquip_);
            } else {
                save_.ints[42] = -1;
            }
            saveLine_ = 400;
            BririlinService ks = BririlinService.GetInstance();
            // bins[0] holds what BririlinService.WriteGame returns.
            save_.bins[0] = ks.WriteGame();
            saveLine_ = 410;
            // Records when the save was made, taken from GetTimeMillis.
            save_.lngs[2] = GetTimeMillis();
            saveLine_ = 420;
            rs0 = RecordStore.OpenRecordStore(0);
            // Only this write stores the game state, and it happens after every bin is filled. A
            // failure in an earlier stage therefore leaves this record unchanged. For example,
            // slot 0 writes record 1 and slot 2 writes record 3.
            rs0.WriteRecord(1 + currentSaveSlot_, save_.ToByteArray());
            saveLine_ = 430;
            // Each slot has two string entries in sysSave_. For example, slot 1 stores
            // save_.strs[0] at strs[4] and the money as text at strs[5]. ints[6 + slot] is set to
            // 0.
            sysSave_.ints[6 + currentSaveSlot_] = 0;
            sysSave_.strs[3 + currentSaveSlot_ * 2] = "" + GetMoney();
            sysSave_.strs[2 + currentSaveSlot_ * 2] = save_.strs[0];
            saveLine_ = 440;
            // Called after the slot summary above is updated, so it sees the new values.
            base.SaveSystem();
            saveLine_ = 450;
            if(Config.PRINT) {
                // Serializes save_ again only to measure it. With the integer math, 2560 bytes is
                // logged as 2.50kb.
                int size = save_.ToByteArray().Length;
                if(Config.PRINT) Log.Info("save:" + size + "byte (" + (size / 1024) + "." + ((size % 1024) * 100 / 1024) + "kb)");
            }
            saveLine_ = 460;
            // Runs only after a successful write. It drops the serialized blobs from save_, and
            // the next save rebuilds them.
            for(int i = 0; i < save_.bins.Length; i++) {
                save_.bins[i] = new byte[0];
            }
        } catch(Exception e) {
            // The exception is logged and not rethrown, so callers cannot detect that the save
            // failed.
            Log.Info(e);
        } finally {
            // Closes the stream from the stage that was interrupted. After a successful run, the
            // last stream is closed a second time here.
            if(deos != null) {
                deos.Close();
            }
            deos = null;
            // Clears the RecordStore listener and closes the store whether or not the save
            // succeeded.
            RecordStore.SetListener(null);
            if(rs0 != null) {
                rs0.CloseRecordStore();
            }
            rs0 = null;
            if(Config.PRINT) Log.Info("saveLine_" + saveLine_);
        }
    }

    /// <summary>
    /// Loads the given slot through the two-argument overload, passing false.
    /// </summary>
    public void LoadGame(int slot) {
        this.LoadGame(slot, false);
    }
}

}
