/*
 * Checks that a game slot survives a trip through the record store: slot 0 is record 1 of store 0,
 * its previous save lands in record 3, and the system save carries the player name and money as
 * text. Each test starts a new game, changes the singleton's fields, saves, and reads the raw
 * record back, so comparisons are on bytes. Where two saves happen at different moments, Timeless
 * is applied first. After a load, shared objects are checked with Assert.Same rather than by
 * value, since the save must rebuild one instance referenced from several lists.
 */
using System;
using System.Linq;
using data;
using game;
using java.util;
using kairo.unity.io;
using main;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        private static AppData NewApp(string name = "Taro")
        {
            TestSetup.Boot();
            AppData app = AppData.GetInstance();
            app.NewGame(0, name);
            return app;
        }

        /// <summary>
        /// Store 0 holds the game slots, and record 1 is the slot-0 save these tests write.
        /// </summary>
        private static byte[] Record(int n) => RecordStore.ReadRecord(0, n);

        // The record with its save time cleared, so two saves of the same state compare equal.
        private static byte[] Timeless(byte[] record)
        {
            var p = new Property(0, 0, 0, 0, 0);
            // Load throws on bytes without the Property header, so a corrupt record fails here
            // instead of comparing equal.
            p.Load(record);
            p.lngs[2] = 0;
            return p.ToByteArray();
        }

        /// <summary>
        /// stageData_ has null gaps, so this picks the first non-null stage.
        /// </summary>
        private static StageData FirstStage(AppData app) => app.stageData_.First(s => s != null);

        // Tables whose state the save does not hold.
        private static int[] UnsavedStates(AppData app) => new[] {
            app.stageGroupData_[0].state_, app.koseiData_[0].state_, app.mapData_[0].state_, app.rouletteData_[0].state_ };

        [Fact]
        public void NewGameResetsTablesAndSavesTheSlot()
        {
            AppData app = NewApp();
            // The fresh record is captured right after NewGame so that the later NewGame can be
            // compared against it byte for byte.
            byte[] fresh = Timeless(Record(1));
            Assert.Equal("Taro", app.save_.strs[0]);
            // A new game starts with 1000 money. The system save holds 0 in ints[6] and the player
            // name and the money as text in strs[2] and strs[3].
            Assert.Equal(1000, app.GetMoney());
            Assert.Equal(0, app.sysSave_.ints[6]);
            Assert.Equal("Taro", app.sysSave_.strs[2]);
            Assert.Equal("1000", app.sysSave_.strs[3]);

            // Stage states, a cloth, a hobby, money, a human and the current stage all change, so
            // the save must differ from the fresh one.
            foreach (StageData stage in app.stageData_.Where(s => s != null))
            {
                stage.ChangeState(3);
                stage.clear_ = 2;
            }
            app.clothData_[0].state_ = 2;
            app.syumiData_[0].num_ = 5;
            app.money_ = new system.SecureLong(5);
            app.humans_.AddElement(new Human(1));
            app.currentStage_ = FirstStage(app);
            app.OnSaveGame();
            Assert.NotEqual(fresh, Timeless(Record(1)));

            // A second NewGame on the same slot is expected to wipe all of that: the bytes match
            // the fresh record again, and there is no current stage and no human.
            app.NewGame(0, "Taro");
            Assert.Equal(fresh, Timeless(Record(1)));
            Assert.Null(app.currentStage_);
            Assert.Equal(0, app.humans_.Size());
        }

        [Fact]
        public void SaveLoadSaveGivesTheSameRecord()
        {
            AppData app = NewApp();
            // The unsaved tables' states are noted now, so the test can check that loading sets
            // them back to new-game values instead of keeping what is in memory.
            int[] fresh = UnsavedStates(app);
            // The objects below are shared: sword is in equips_ and worn by human, armor is in
            // equips_ and is robotEquip_, human is in humans_ and editResidents_, and fighter is
            // in both battle lists.
            var sword = new Equip(app.equipData_[0]) { level_ = 4 };
            var armor = new Equip(app.equipData_[1]) { level_ = 2 };
            app.equips_.AddElement(sword);
            app.equips_.AddElement(armor);
            app.robotEquip_ = armor;
            var human = new Human(7) { kosei_ = 2, syumi_ = 3 };
            human.equip_[1] = sword;
            app.humans_.AddElement(human);
            app.humans_.AddElement(new Human(8));
            app.editResidents_ = new Vector<Human>[] { new Vector<Human>(), new Vector<Human>() };
            app.editResidents_[0].AddElement(human);
            var fighter = new StageHuman(human);
            app.battleHumans_.AddElement(fighter);
            app.battleHumans_.AddElement(new StageHuman(new Human(8)));
            app.battleResidents_.AddElement(fighter);
            app.currentStage_ = FirstStage(app);
            app.currentStage_.clear_ = 2;
            app.stageMap_ = new StageMap(human);
            app.stageMap_.LoadMap();
            // A null kichiEquips_ slot, a treasure, reward lists (one of them empty), a bonus log
            // and a delayed event cover the remaining kinds of saved data.
            app.kichiEquips_[1] = null;
            app.treasures_.AddElement(new Treasure { itemId_ = 5, num_ = 2 });
            app.reward_equip_list_.AddElement(new[] { 1, 2 });
            app.reward_sennou_list_.AddElement(new int[0]);
            app.reward_kaizou_list_.AddElement(new[] { 3 });
            app.battleBonusLog_ = new Vector[] { new Vector() };
            app.battleBonusLog_[0].AddElement(new[] { 10, 20, 30 });
            app.haveChipModels_[0] = 3;
            app.delayEvents_.AddElement(new DelayEvent { eventId_ = 400, time_ = 123456789L });
            app.money_ = new system.SecureLong(4321);
            app.OnSaveGame();
            byte[] saved = Record(1);

            // Starting slot 1 replaces the game in memory, yet the system save still shows slot
            // 0's money as 4321.
            app.NewGame(1, "Other");
            Assert.Equal("4321", app.sysSave_.strs[3]);
            // Changing the unsaved states before loading checks that LoadGame resets them.
            app.stageGroupData_[0].state_ = app.koseiData_[0].state_ = app.mapData_[0].state_ = app.rouletteData_[0].state_ = 3;
            app.LoadGame(0);
            Assert.Equal(fresh, UnsavedStates(app));
            Assert.Equal(0, app.currentSaveSlot_);
            Assert.Equal(4321, app.GetMoney());
            int n = app.equips_.Size();
            // After the load the shared objects are the same instances again: robotEquip_ is the
            // last equip, the human's slot 1 holds the equip before it, and the battle and edit
            // lists share their entries with battleHumans_ and humans_.
            Assert.Same(app.equips_.ElementAt(n - 1), app.robotEquip_);
            Assert.Equal(2, app.robotEquip_.level_);
            Assert.Same(app.equips_.ElementAt(n - 2), app.humans_.ElementAt(0).equip_[1]);
            Assert.Same(app.battleHumans_.ElementAt(0), app.battleResidents_.ElementAt(0));
            Assert.Same(app.humans_.ElementAt(0), app.editResidents_[0].ElementAt(0));
            Assert.Null(app.kichiEquips_[1]);
            Assert.Same(FirstStage(app), app.currentStage_);
            Assert.Equal(new[] { 10, 20, 30 }, (int[])app.battleBonusLog_[0].ElementAt(0));

            // Saving the loaded game must give the same bytes as the first save apart from the
            // time, so the round trip loses nothing.
            app.OnSaveGame();
            Assert.Equal(Timeless(saved), Timeless(Record(1)));
        }

        [Fact]
        public void AutoSaveIsSkippedWhileLockedButManualSaveGoesAhead()
        {
            AppData app = NewApp();
            byte[] before = Record(1);
            // Setting save_.ints[49] to 1 blocks AutoSave, so record 1 keeps its earlier bytes
            // even though money changed.
            app.save_.ints[49] = 1;
            app.money_ = new system.SecureLong(77);
            app.AutoSave();
            Assert.Equal(before, Record(1));

            // OnSaveGame writes despite the lock, and loading slot 0 reads the 77 back.
            app.OnSaveGame();
            app.LoadGame(0);
            Assert.Equal(77, app.GetMoney());

            // With the flag back at 0, AutoSave writes again and the 88 is loaded.
            app.save_.ints[49] = 0;
            app.money_ = new system.SecureLong(88);
            app.AutoSave();
            app.LoadGame(0);
            Assert.Equal(88, app.GetMoney());
        }

        [Fact]
        public void BackupHoldsThePreviousSaveUnlessItIsNotAProperty()
        {
            AppData app = NewApp();
            app.money_ = new system.SecureLong(300);
            app.OnSaveGame();
            // After the second save, record 3 holds the bytes of the first, the 300 save.
            byte[] previous = Record(1);
            app.money_ = new system.SecureLong(400);
            app.OnSaveGame();
            Assert.Equal(previous, Record(3));
            // LoadGame with true reads that backup, and with false the main record.
            app.LoadGame(0, true);
            Assert.Equal(300, app.GetMoney());
            app.LoadGame(0, false);
            Assert.Equal(400, app.GetMoney());

            // Five bytes that don't start with the Property header make the main record
            // unreadable, so loading it throws.
            RecordStore.OpenRecordStore(0).WriteRecord(1, new byte[] { 1, 2, 3, 4, 5 });
            Assert.ThrowsAny<Exception>(() => app.LoadGame(0));
            // Saving over the bad record leaves the backup at the earlier good save rather than
            // copying the bad bytes into it. The new main record carries the 400 still held in
            // memory.
            app.OnSaveGame();
            Assert.Equal(previous, Record(3));
            app.LoadGame(0);
            Assert.Equal(400, app.GetMoney());
        }
    }
}
