/*
 * Checks the game's data tables on a fresh slot-0 game: stage clears and high scores per
 * difficulty, the stage timer, enemy and boss picks and drops, stage options, stage groups,
 * companies and their reward scripts, hobbies, trait combinations and sparse tables. Each test
 * gets the shared AppData singleton through NewApp, changes fields on it directly and asserts on
 * what its methods return. StageShopData.GetNanido and GetKazuUp take no argument, yet their
 * results follow the enable_ flags set on the app's stage options.
 */
using System;
using data;
using form;
using game;
using java.util;
using kairo.unity.ui;
using main;
using system;
using Xunit;

namespace Game.Tests
{
    // Expected values are worked out by hand from the rows in src/res/*.tsv.
    public class DataTests
    {
        /// <summary>
        /// Stage options come as two rows: option ids, and a value paired with each id. Two empty
        /// rows start a stage with no options.
        /// </summary>
        private static readonly int[][] NoOptions = { new int[0], new int[0] };

        /// <summary>
        /// Each test relies on NewGame to bring the shared singleton back to a fresh slot-0 game,
        /// whatever an earlier test left in it.
        /// </summary>
        private static AppData NewApp()
        {
            TestSetup.Boot();
            AppData app = AppData.GetInstance();
            app.NewGame(0, "Data");
            return app;
        }

        [Fact]
        public void StageClearedOnEachDifficultyKeepsItsHighScores()
        {
            AppData a = NewApp();
            StageData s = a.stageData_[0];
            s.StartStage(NoOptions);
            // Two normal clears both count, but the higher score is kept: scores of 300 and then
            // 100 give clear_ 2 and highScore_ 300.
            s.score_ = 300;
            s.ClearStage();
            s.StartStage(NoOptions);
            s.score_ = 100;
            s.ClearStage();
            Assert.Equal((2, 300L), (s.clear_, s.highScore_));
            // Option 1 with value 1 makes the run hard, and the clear goes to the hard counters
            // instead of the normal ones.
            s.StartStage(new[] { new[] { 1 }, new[] { 1 } });
            s.score_ = 200;
            s.ClearStage();
            Assert.Equal((1, 200L), (s.clearHard_, s.highScoreHard_));
            // Options 2 and 3 with values 1 and 0 give difficulty 2 while option 3 stays disabled,
            // so a 0 in the second row leaves its option off.
            s.StartStage(new[] { new[] { 2, 3 }, new[] { 1, 0 } });
            Assert.Equal(2, StageShopData.GetNanido());
            Assert.False(a.stageShopData_[3].enable_);
            s.score_ = 50;
            s.ClearStage();
            // A very hard clear leaves the normal counters at 2 and 300. After one clear on each
            // difficulty, clearFinish_ is expected to be set.
            Assert.Equal((1, 50L, 2, 300L), (s.clearVeryHard_, s.highScoreVeryHard_, s.clear_, s.highScore_));
            Assert.True(s.IsClear() && s.IsClearHard() && s.IsClearVeryHard() && s.clearFinish_);
        }

        [Fact]
        public void TimerCountsEnabledTimeItems()
        {
            AppData a = NewApp();
            StageData s = a.stageData_[0];
            s.StartStage(NoOptions);
            // With no time items the limit is 1800. Five of item 0 and two of item 3 raise it to
            // 4200, so those items add 2400 between them.
            Assert.Equal(1800L, s.GetSecondFrameLimit());
            a.itemData_[0].enableNum_ = 5;
            a.itemData_[3].enableNum_ = 2;
            Assert.Equal(4200L, s.GetSecondFrameLimit());
            // Adding 100 seconds leaves 205 remaining, and the added 100 is also held in
            // save_.lngs[8].
            s.AddSecond(100);
            Assert.Equal((205L, 100L), (s.GetRestSecond(), a.save_.lngs[8]));
            // Adding more than remains pins the remainder at 0 rather than letting it go negative.
            s.AddSecond(10000);
            Assert.Equal(0L, s.GetRestSecond());
        }

        [Fact]
        public void EnemyAndBossPicksAndDrops()
        {
            AppData a = NewApp();
            StageData boss = a.stageData_[0];
            StageData normal = a.stageData_[1];
            // Stage 0 may pick either enemy index, while stage 1 is expected to pick index 1 every
            // time.
            Assert.Contains(boss.GetRandomEnemyIndex(), new[] { 0, 1 });
            Assert.Same(a.equipData_[115], boss.GetBossEquipData());
            // Boss and enemy equip lists have four slots, with the second and fourth empty here.
            Assert.Equal(new[] { a.equipData_[115], null, a.equipData_[4], null }, boss.GetBossEquips());
            Assert.Equal(new[] { a.equipData_[0], null, a.equipData_[1], null }, boss.GetEnemyEquips(0));
            ItemData[] zakoItems = { a.itemData_[0], a.itemData_[1] };
            // Enemy and boss drops must be item 0 or item 1, never null.
            Assert.Contains(boss.GetEnemyItem(0, 100), zakoItems);
            Assert.Contains(boss.GetBossItem(0, 100), zakoItems);
            // Boss 1 drops item 2 even with a bonus of 0.
            Assert.Same(a.itemData_[2], boss.GetBossItem(1, 0));
            // An enemy index of -1 gives no drop rather than an exception.
            Assert.Null(boss.GetEnemyItem(-1, 100));
            Assert.Equal(1, normal.GetRandomEnemyIndex());
            // On stage 1, enemy 1 drops nothing even at bonus 100, and every entry of its first
            // enemy list is null.
            Assert.Null(normal.GetEnemyItem(1, 100));
            Assert.All(normal.GetEnemyList()[0], e => Assert.Null(e));
            Assert.Null(a.stageData_[4].GetBossItem(0, 0));
            // Every stage's picks and drops run, with a bonus that makes every roll drop.
            foreach (StageData s in a.stageData_) {
                // The s != null check skips the gaps in stageData_, such as slot 3. These loops
                // assert nothing; they only require that no call throws.
                for (int i = 0; s != null && i < s.enemyScript_.Length; i++) {
                    s.GetEnemyEquips(i);
                    s.GetEnemyItem(i, 100);
                }
                for (int i = 0; s != null && i < s.bossScript_.Length; i++) {
                    s.GetBossEquips(i);
                    s.GetBossItem(i, 100);
                }
            }
        }

        [Fact]
        public void ShopOptionsSumByTypeAndScaleMoneyExpAndLevels()
        {
            AppData a = NewApp();
            StageData s = a.stageData_[0];
            // Index -1 gives 100 money for an enemy but 0 for a boss, so the two methods treat a
            // missing index differently.
            Assert.Equal((150, 100, 100), (s.GetEnemyMoney(0), s.GetEnemyMoney(1), s.GetEnemyMoney(-1)));
            Assert.Equal((300, 0), (s.GetBossMoney(1), s.GetBossMoney(-1)));
            // The lambda rereads all six values on each call, so each assert sees the option flags
            // as they stand at that moment.
            Func<int[]> values = () => new[] {
                s.GetEnemyExp(0), s.GetEnemyExp(1), s.GetBossExp(1), s.GetEnemyLevel(0), s.GetBossLevel(0), s.GetBossLevel(1) };
            Assert.Equal(new[] { 20, 80, 120, 5, 5, 10 }, values());
            a.stageShopData_[1].enable_ = true;
            // Enabling option 1 doubles the experience values (20 to 40, 80 to 160, 120 to 240)
            // and adds 25 to each level (5 to 30, 10 to 35).
            Assert.Equal(new[] { 40, 160, 240, 30, 30, 35 }, values());
            foreach (StageShopData option in a.stageShopData_) {
                option.enable_ = true;
            }
            // With every option on, difficulty is 2 and the count bonus is 5. Experience triples
            // (20 to 60) and levels gain 50 (5 to 55), so enabled options of the same kind add up.
            Assert.Equal((2, 5), (StageShopData.GetNanido(), StageShopData.GetKazuUp()));
            Assert.Equal(new[] { 60, 240, 360, 55, 55, 60 }, values());
            a.stageShopData_[3].enable_ = false;
            // Turning off option 3 drops the count bonus from 5 to 2, so option 3 alone supplies 3
            // of it.
            Assert.Equal(2, StageShopData.GetKazuUp());
        }

        [Fact]
        public void GroupListsClearStateAndPatrolBonus()
        {
            AppData a = NewApp();
            StageGroupData forest = a.stageGroupData_[0];
            StageGroupData town = a.stageGroupData_[1];
            // Forest holds three stages but lists only two, so the listed set is a filtered subset
            // of all its stages.
            Assert.Equal((3, 2), (forest.GetAllStageDataList().Size(), forest.GetStageDataList().Size()));
            // GetStageIndex is the position within the stage's group, not its table slot: stage 2
            // gives 2 and stage 5 gives 1.
            Assert.Equal((2, 1), (a.stageData_[2].GetStageIndex(), a.stageData_[5].GetStageIndex()));
            Assert.Equal(1, town.GetStageDataList().Size());
            Assert.Same(a.stageData_[4], town.GetStageDataList().ElementAt(0));
            // Town has a running timer whose remaining time must fall inside this window, while
            // forest has none and answers -1.
            Assert.InRange(town.GetRestTime(), 61L, 86460L);
            Assert.Equal(-1L, forest.GetRestTime());
            Assert.False(forest.IsClear());
            // Clearing stages 0, 1 and 2 makes forest clear and grows town's listed stages from 1
            // to 2.
            foreach (int id in new[] { 0, 1, 2 }) {
                a.stageData_[id].ClearStage();
            }
            Assert.True(forest.IsClear());
            Assert.Equal(2, town.GetStageDataList().Size());
            Assert.Equal(3600L, forest.GetPatrolSecond());
            // With no equipment the patrol bonus is 0. Equip 0 at level 4 gives 300, and equip 1
            // at level 1 gives 240; each assignment replaces slot 0.
            Human h = new Human(0);
            Assert.Equal(0L, forest.GetBonusSecond(h));
            h.equip_[0] = new Equip(a.equipData_[0]) { level_ = 4 };
            Assert.Equal(300L, forest.GetBonusSecond(h));
            h.equip_[0] = new Equip(a.equipData_[1]) { level_ = 1 };
            Assert.Equal(240L, forest.GetBonusSecond(h));
        }

        [Fact]
        public void CompanyAssetsSpeedAndRewards()
        {
            AppData a = NewApp();
            // Money, chip model counts and one acquired company are set by hand, so the asset and
            // speed figures below are worked out from these values.
            a.money_ = new SecureLong(1000);
            a.haveChipModels_ = new[] { 2, 0, 1 };
            a.companyData_[1].state_ = CompanyData.STATE_GETTED;
            CompanyData me = a.companyData_[0];
            Assert.Equal(250, a.GetTotalBuildingCost());
            // Company 0 reports assets of 11750, speed 176 and a count of 1. Acquiring company 1
            // makes it the single entry of GetKogaisyaList.
            Assert.Equal((11750, 176, 1), (me.GetShisan(), me.GetSpeed(), me.GetCompanyNum()));
            Assert.Equal((500, 30, 1), (a.companyData_[1].GetShisan(), a.companyData_[1].GetSpeed(), a.GetKogaisyaList().Size()));
            // This name check confirms that a non-ASCII character survives loading the table text.
            Assert.Equal("Café Tree", a.companyData_[8].name_);
            const string Got = "が手に入る！";
            // Each tuple is an id, its reward text, its icon frame and its explanation. Id 9 is
            // skipped because its slot is empty, and company 10 has no reward and icon frame -1.
            var rewards = new[] {
                (1, "石の壁", 0, Got), (2, "弓使い", 2, Got), (3, "鉄の鎧", 3, Got), (4, "薬草", 5, Got),
                (5, "金の鍵", 5, "が販売開始！"), (6, "マップの拡張", 1, "が広がる！"), (7, "大砲", 4, Got),
                (8, "見習い魔法使い", 6, Got), (10, "報酬なし", -1, "なし") };
            foreach (var (id, text, icon, explain) in rewards) {
                CompanyData c = a.companyData_[id];
                Assert.Equal((id, text, icon, explain), (id, c.GetRewardText(), c.GetIconFrame(), c.GetExplainText()));
            }
        }

        [Fact]
        public void ExecScriptGrantsItsReward()
        {
            AppData a = NewApp();
            // The equip count is taken first so that the two equips granted below can be found at
            // the end of the list.
            int equips = a.equips_.Size();
            // Company 1's script adds one chip model 1 and marks it new. It also returns a dialog
            // whose drawn text ends with the reward line.
            SubForm dialog = a.companyData_[1].ExecScript();
            Assert.Equal(new[] { 0, 1, 0 }, a.haveChipModels_);
            Assert.True(a.chipModels_[1].new_);
            Graphics g = new Graphics();
            dialog.Draw(g);
            Assert.Contains(g.texts_, t => t.EndsWith(": 石の壁が手に入る！"));
            // Companies 2 and 3 each add one equip, and the second of these is built from
            // equipData_[3].
            a.companyData_[2].ExecScript();
            a.companyData_[3].ExecScript();
            Assert.Equal(equips + 2, a.equips_.Size());
            Assert.Same(a.equipData_[3], a.equips_.ElementAt(equips + 1).equipData_);
            // Company 4 leaves item 0 at a count of 2. Item 5 stays unfound until company 5 finds
            // it and marks it new.
            a.companyData_[4].ExecScript();
            Assert.Equal(2, a.itemData_[0].num_);
            Assert.Equal(RowData.STATE_UNFINDED, a.itemData_[5].state_);
            a.companyData_[5].ExecScript();
            Assert.True(a.itemData_[5].state_ == RowData.STATE_FINDED && a.itemData_[5].new_);
            // Company 6 sets save_.ints[30] to 1, and company 7 moves kichiEquipData_[1] to the
            // gotten state.
            a.companyData_[6].ExecScript();
            Assert.Equal(1, a.save_.ints[30]);
            a.companyData_[7].ExecScript();
            Assert.Equal(RowData.STATE_GETTED, a.kichiEquipData_[1].state_);
            // A company with no reward and a script made only of an unknown command both give a
            // null dialog.
            Assert.Null(a.companyData_[10].ExecScript());
            Assert.Null(a.ExecuteScript(new[] { new[] { 99, 0 } }, false, null, null, 0));
            g = new Graphics();
            // In a mixed script, command 99 is skipped and the two known rewards are joined by a
            // newline in one dialog. Command 13 raises save_.ints[30] from 1 to 2, and command 9
            // with argument 1 gives one item 1.
            a.ExecuteScript(new[] { new[] { 13 }, new[] { 99 }, new[] { 9, 1 } }, false, null, null, 0).Draw(g);
            Assert.Contains(g.texts_, t => t.EndsWith(": マップの拡張が広がる！\n鉄鉱石が手に入る！"));
            Assert.Equal((2, 1), (a.save_.ints[30], a.itemData_[1].num_));
        }

        [Fact]
        public void HobbyLevelsUpToTheEndOfItsTable()
        {
            AppData a = NewApp();
            SyumiData fishing = a.syumiData_[0];
            // Fishing starts found and the next hobby starts unfound.
            Assert.Equal((SyumiData.STATE_FINDED, SyumiData.STATE_UNFINDED), (fishing.state_, a.syumiData_[1].state_));
            // Adding 15 stores only 10: progress is capped at what the level needs, so GetRestExp
            // is 0.
            fishing.AddNum(15);
            Assert.Equal((10, 0), (fishing.num_, fishing.GetRestExp()));
            // A level-up resets progress to 0 and moves to the level 2 figures: a next need of 20
            // and a GetNinzuuMax of 3.
            fishing.Levelup();
            Assert.Equal((2, 0, 20, 3), (fishing.GetLevel(), fishing.num_, fishing.GetNextExp(), fishing.GetNinzuuMax()));
            // Three more level-ups reach only level 4. There the next need reads int.MaxValue and
            // GetRestExp reads 0.
            fishing.Levelup();
            fishing.Levelup();
            fishing.Levelup();
            Assert.Equal((4, int.MaxValue, 0), (fishing.GetLevel(), fishing.GetNextExp(), fishing.GetRestExp()));
        }

        [Fact]
        public void TraitCombinationCountsTraitAndHobbyMatches()
        {
            // The two rows differ in the third field, 0 in the first and -1 in the second. The
            // humans below differ by trait (0 or 1) and hobby (2 or 0).
            EquipCMBData both = new EquipCMBData(0, "0\t力持ちの釣り人\t0\t2\t2\t10\t5\t1");
            EquipCMBData hobbyOnly = new EquipCMBData(1, "1\t釣り仲間\t-1\t2\t2\t0\t0\t0");
            Human strongAngler = new Human(0) { kosei_ = 0, syumi_ = 2 };
            Human angler = new Human(1) { kosei_ = 1, syumi_ = 2 };
            Human other = new Human(2) { kosei_ = 1, syumi_ = 0 };
            // The helper adds the humans to a Vector in the given order, because IsCombination's
            // second result is a position in that Vector.
            Func<EquipCMBData, Human[], int[]> count = (cmb, humans) => {
                Vector v = new Vector();
                foreach (Human h in humans) {
                    v.AddElement(h);
                }
                return cmb.IsCombination(v);
            };
            // The cases expect the second result to be the position of the first human who meets
            // the row, or -1, and the first to count trait and hobby matches. strongAngler alone
            // gives 2 at position 0. other with angler finds no one who meets the row, giving 0
            // and -1. Adding strongAngler gives 3 at position 1. In the hobby-only row angler
            // already qualifies, so two hobby matches give 2 at position 1.
            Assert.Equal(new[] { 2, 0 }, count(both, new[] { strongAngler }));
            Assert.Equal(new[] { 0, -1 }, count(both, new[] { other, angler }));
            Assert.Equal(new[] { 3, 1 }, count(both, new[] { other, strongAngler, angler }));
            Assert.Equal(new[] { 2, 1 }, count(hobbyOnly, new[] { other, angler, strongAngler }));
        }

        [Fact]
        public void SparseTablesEmptyScriptsAndTerms()
        {
            AppData a = NewApp();
            // Tables reach their highest id (equipData_[115] exists) rather than their row count,
            // so missing ids leave null slots.
            Assert.Equal((116, 6, 11), (a.equipData_.Length, a.itemData_.Length, a.companyData_.Length));
            Assert.True(a.equipData_[5] == null && a.itemData_[4] == null && a.stageData_[3] == null && a.companyData_[9] == null);
            // A new game starts with two equips, item 3 found and item 2 unfound.
            Assert.Equal(2, a.equips_.Size());
            Assert.Equal(RowData.STATE_FINDED, a.itemData_[3].state_);
            Assert.Equal(RowData.STATE_UNFINDED, a.itemData_[2].state_);
            // An empty term list holds. The pair of terms fails until company 3 is acquired, so
            // every term must hold. An id of 99, past the table's end, gives false rather than
            // throwing.
            Assert.True(a.CheckTermScript(new int[0][], null));
            int[][] terms = { new[] { 0, 10 }, new[] { 0, 2, 3 } };
            Assert.False(a.CheckTermScript(terms, null));
            a.companyData_[3].state_ = CompanyData.STATE_GETTED;
            Assert.True(a.CheckTermScript(terms, null));
            Assert.False(a.CheckTermScript(new[] { new[] { 0, 99 } }, null));
        }
    }
}
