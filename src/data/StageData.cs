/*
 * Holds one stage's fixed definition, parsed from a tab-separated row by Load, together with the
 * per-save progress that Serialize and Deserialize write and read in a fixed order. A run begins
 * with StartStage, which resets run state and switches on the chosen shop entries. AddSecond is
 * then called as time passes, and the run ends with ClearStage or FaileStage. Difficulty comes
 * from StageShopData.GetNanido, which sums the enabled shop entries, so StartStage's choices
 * decide the clear counters, high scores, experience and levels. Enemy and boss lookups read rows
 * of enemyScript_ and bossScript_ and resolve equipment ids through the shared static apdat_.
 */
namespace data
{
	using System;
	using global::java;
	using global::java.io;
	using global::java.lang;
	using global::kairo.unity.util;
	using global::kairo.unity.graph;
	using global::main;
	using global::system.friend;
	using global::game;
	using global::java.util;
	using global::system;
	
	public class StageData : BaseData
	{
		public StageData() : base()
		{
		}
		
		public StageData(int no, string src) : base()
		{
			Load(no, src);
		}
		
		public const int STATE_UNFINDED = 0;
		
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int FLAG_KYODAIKA = 2;
		
		public const int FLAG_SAISYO_NO_WAZADAKE = 4;
		
		public const int TYPE_BOSS = 0;
		
		public const int TYPE_NUM = 1;
		
		public const int AI_RANDOM = 0;
		
		public const int AI_JAKUTEN = 1;
		
		public const int AI_HP_HIKUI = 2;
		
		public const int AI_SYUU_TYUU = 3;
		
		public const int AI_END = 4;
		
		public static readonly string[] AI_NAME = new string[]{"AI_ランダム", "AI_弱点を狙う", "AI_HP低い人狙う", "AI_集中攻撃"};
		
		/// <summary>
		/// Column indices into one row of enemyScript_ or bossScript_: equipment ids sit in columns
		/// 1 to 3 and the weight used by GetRandomEnemyIndex sits in column 4.
		/// </summary>
		public const int SCR_ID = 0;
		
		public const int SCR_EQUIP0 = 1;
		
		public const int SCR_EQUIP1 = 2;
		
		public const int SCR_EQUIP2 = 3;
		
		public const int SCR_DEYASUSA = 4;

		/// <summary>
		/// Shared AppData instance, set lazily by the first Load; members that read it throw a
		/// NullReferenceException if no Load has run yet.
		/// </summary>
		public static AppData apdat_;
		
		public int sort_;
		
		public int group_;
		
		public int type_;
		
		public int stamina_;
		
		public int stageBGSeb_;
		
		public int enemyAI_;
		
		public int enemyAIRatio_;
		
		public int zakoItemDeyasusa_;
		
		public int[][] zakoItem_;
		
		public int bossItem_;
		
		public int[][] clearScript_;
		
		public int clearMoney_;
		
		public int[][] enemyScript_;
		
		public int[][] bossScript_;
		
		public int numMin_;
		
		public int numMax_;
		
		public int enemyNum_;
		
		public int symbolNum_;
		
		/// <summary>
		/// Base time limit; GetSecondFrameLimit multiplies it by 60 / 3, that is by 20, to get a
		/// frame count.
		/// </summary>
		public long secondLimit_;
		
		public int skillRatio_;
		
		public int skillRatioBoss_;
		
		public int star_;
		
		public int zakoLevel_;
		
		public int bossLevel_;
		
		public int zakoHPBonus_;
		
		public int bossHPBonus_;
		
		public int kyodaikaHPBonus_;
		
		public int kyodaikaLevelBonus_;
		
		public int exp_;
		
		public int money_;
		
		public int[][] findTermScript_;
		
		public int[][] execBossScript_;
		
		public int[][] execClearScript_;
		
		public int chara_;
		
		public int[][] execScript_;
		
		public int map_;
		
		public int state_;
		
		public bool new_;
		
		public int clear_;
		
		public int clearHard_;
		
		public int clearVeryHard_;
		
		public bool clearFinish_;
		
		public int killCount_;
		
		public bool finish_;
		
		/// <summary>
		/// Frames elapsed in the current run, capped at GetSecondFrameLimit by AddSecond.
		/// </summary>
		public long secondFrame_;
		
		public long score_;
		
		public long highScore_;
		
		public long highScoreHard_;
		
		public long highScoreVeryHard_;
		
		public bool registedScore_;
		
		/// <summary>
		/// Resets saved progress for a new game; score_, the high scores and killCount_ are left as
		/// they are here.
		/// </summary>
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(StageData.FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
			new_ = true;
			clear_ = 0;
			clearHard_ = 0;
			clearVeryHard_ = 0;
			registedScore_ = false;
		}
		
		/// <summary>
		/// Columns must come in exactly this order, 37 in all; a short row throws once splits runs
		/// out, and sort_ keeps the row number while id_ comes from column 0.
		/// </summary>
		public void Load(int no, string src)
		{
			if (apdat_ == null) {
				apdat_ = AppData.GetInstance();
			}
			sort_ = no;
			int index = 0;
			string[] splits = StringUtil.Split(src, "\t");
			this.id_ = JInteger.ParseInt(splits[index++]);
			this.group_ = JInteger.ParseInt(splits[index++]);
			this.type_ = JInteger.ParseInt(splits[index++]);
			this.stamina_ = JInteger.ParseInt(splits[index++]);
			this.stageBGSeb_ = JInteger.ParseInt(splits[index++]);
			this.enemyAI_ = JInteger.ParseInt(splits[index++]);
			this.enemyAIRatio_ = JInteger.ParseInt(splits[index++]);
			this.star_ = JInteger.ParseInt(splits[index++]);
			this.zakoLevel_ = JInteger.ParseInt(splits[index++]);
			this.bossLevel_ = JInteger.ParseInt(splits[index++]);
			this.zakoHPBonus_ = JInteger.ParseInt(splits[index++]);
			this.bossHPBonus_ = JInteger.ParseInt(splits[index++]);
			this.kyodaikaHPBonus_ = JInteger.ParseInt(splits[index++]);
			this.kyodaikaLevelBonus_ = JInteger.ParseInt(splits[index++]);
			this.exp_ = JInteger.ParseInt(splits[index++]);
			this.money_ = JInteger.ParseInt(splits[index++]);
			this.zakoItemDeyasusa_ = JInteger.ParseInt(splits[index++]);
			this.zakoItem_ = AppData.GetInt2Array(splits[index++]);
			this.bossItem_ = JInteger.ParseInt(splits[index++]);
			this.clearScript_ = EventData.ReadScript(splits[index++]);
			this.clearMoney_ = JInteger.ParseInt(splits[index++]);
			this.numMin_ = JInteger.ParseInt(splits[index++]);
			this.numMax_ = JInteger.ParseInt(splits[index++]);
			this.enemyNum_ = JInteger.ParseInt(splits[index++]);
			this.symbolNum_ = JInteger.ParseInt(splits[index++]);
			this.secondLimit_ = JLong.ParseLong(splits[index++]);
			this.skillRatio_ = JInteger.ParseInt(splits[index++]);
			this.skillRatioBoss_ = JInteger.ParseInt(splits[index++]);
			this.findTermScript_ = EventData.ReadScript(splits[index++]);
			this.execBossScript_ = EventData.ReadScript(splits[index++]);
			this.execClearScript_ = EventData.ReadScript(splits[index++]);
			this.chara_ = JInteger.ParseInt(splits[index++]);
			this.execScript_ = EventData.ReadScript(splits[index++]);
			this.map_ = JInteger.ParseInt(splits[index++]);
			this.enemyScript_ = EventData.ReadScript(splits[index++]);
			this.bossScript_ = EventData.ReadScript(splits[index++]);
			this.flag_ = JInteger.ParseInt(splits[index++]);
		}
		
		public void ChangeState(int state)
		{
			state_ = state;
		}
		
		/// <summary>
		/// Field order must match Deserialize exactly; state_ is narrowed to one signed byte, so it
		/// has to stay within -128 to 127.
		/// </summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteByte(os, (sbyte)state_);
			StreamUtil.WriteBoolean(os, new_);
			StreamUtil.WriteInt(os, clear_);
			StreamUtil.WriteInt(os, clearHard_);
			StreamUtil.WriteInt(os, clearVeryHard_);
			StreamUtil.WriteBoolean(os, clearFinish_);
			StreamUtil.WriteInt(os, killCount_);
			StreamUtil.WriteBoolean(os, finish_);
			StreamUtil.WriteLong(os, secondFrame_);
			StreamUtil.WriteLong(os, score_);
			StreamUtil.WriteLong(os, highScore_);
			StreamUtil.WriteLong(os, highScoreHard_);
			StreamUtil.WriteLong(os, highScoreVeryHard_);
			StreamUtil.WriteBoolean(os, registedScore_);
		}
		
		public void Deserialize(InputStream stream)
		{
			state_ = StreamUtil.ReadByte(stream);
			new_ = StreamUtil.ReadBoolean(stream);
			clear_ = StreamUtil.ReadInt(stream);
			clearHard_ = StreamUtil.ReadInt(stream);
			clearVeryHard_ = StreamUtil.ReadInt(stream);
			clearFinish_ = StreamUtil.ReadBoolean(stream);
			killCount_ = StreamUtil.ReadInt(stream);
			finish_ = StreamUtil.ReadBoolean(stream);
			secondFrame_ = StreamUtil.ReadLong(stream);
			score_ = StreamUtil.ReadLong(stream);
			highScore_ = StreamUtil.ReadLong(stream);
			highScoreHard_ = StreamUtil.ReadLong(stream);
			highScoreVeryHard_ = StreamUtil.ReadLong(stream);
			registedScore_ = StreamUtil.ReadBoolean(stream);
		}
		
		/// <summary>
		/// Reads only the first execScript_ row: a first value of 0 gives a money text with the
		/// amount from column 1, 7 gives the 肉 label with column 2, and any other value gives an
		/// empty string.
		/// </summary>
		public string GetRewardText()
		{
			if (execScript_[0][0] == 0) {
				return StringUtil.Replace(Language.LT("お金 <0>", String.Empty), JString.ValueOf(execScript_[0][1]));
			} else if (execScript_[0][0] == 7) {
				return StringUtil.Replace("<0> <1>", Language.LT("肉", String.Empty) + "\t" + execScript_[0][2]);
			} else {
				return String.Empty;
			}
		}
		
		public void FaileStage()
		{
			finish_ = true;
		}
		
		/// <summary>
		/// Bumps the clear counter and high score for the current difficulty; GetNanido is a sum,
		/// so a value above 2 updates neither but still sets finish_ and clearFinish_.
		/// </summary>
		public void ClearStage()
		{
			int nanido = StageShopData.GetNanido();
			if (nanido == 0) {
				clear_ = AppData.ClampMax(clear_ + 1, int.MaxValue);
			}
			if (nanido == 1) {
				clearHard_ = AppData.ClampMax(clearHard_ + 1, int.MaxValue);
			}
			if (nanido == 2) {
				clearVeryHard_ = AppData.ClampMax(clearVeryHard_ + 1, int.MaxValue);
			}
			finish_ = true;
			clearFinish_ = true;
			// Only a strictly higher score replaces the stored one, e.g. score_ 500 against
			// highScore_ 500 leaves it unchanged.
			if (StageShopData.GetNanido() == 0 && score_ > highScore_) {
				highScore_ = score_;
			}
			if (StageShopData.GetNanido() == 1 && score_ > highScoreHard_) {
				highScoreHard_ = score_;
			}
			if (StageShopData.GetNanido() == 2 && score_ > highScoreVeryHard_) {
				highScoreVeryHard_ = score_;
			}
		}
		
		/// <summary>
		/// list[0] holds stageShopData_ indices and list[1] the matching switches; a switch of 0 is
		/// skipped, e.g. {{3,5},{1,0}} enables only entry 3. This method only switches entries on,
		/// never off.
		/// </summary>
		public void StartStage(int[][] list)
		{
			new_ = false;
			secondFrame_ = 0;
			// Resets the shared save slot along with this stage's own counter, because AddSecond
			// advances both.
			apdat_.save_.lngs[8] = 0;
			killCount_ = 0;
			finish_ = false;
			clearFinish_ = false;
			for (int n = 0; n < list[0].Length; n++) {
				if (list[1][n] == 0) {
					continue;
				}
				int i = list[0][n];
				apdat_.stageShopData_[i].enable_ = true;
			}
			this.score_ = 0;
		}
		
		/// <summary>
		/// Once ClearStage sets clearFinish_ the clock stops; the save slot gets the raw add, while
		/// secondFrame_ is capped at the limit.
		/// </summary>
		public void AddSecond(long add)
		{
			if (!clearFinish_) {
				secondFrame_ = AppData.ClampMax(secondFrame_ + add, this.GetSecondFrameLimit());
				apdat_.save_.lngs[8] = apdat_.save_.lngs[8] + add;
			}
		}
		
		public long GetRestSecond()
		{
			long limit = GetSecondFrameLimit();
			// Converts frames to whole seconds at 20 frames each, e.g. limit 1800 and secondFrame_
			// 410 give 1390 / 20 = 69.
			return (limit - secondFrame_) / 20;
		}
		
		public long GetSecondFrameLimit()
		{
			// secondLimit_ 90 gives 90 × 60 / 3 = 1800 frames before item bonuses.
			long limit = secondLimit_ * 60 / 3;
			for (int n = 0; n < apdat_.itemData_.Length; n++) {
				if (apdat_.itemData_[n] == null) {
					continue;
				}
				if (apdat_.itemData_[n].enableNum_ <= 0) {
					continue;
				}
				// Only items with enableNum_ above zero that pass Check with this flag value add
				// time.
				if (!apdat_.itemData_[n].Check(536870912)) {
					continue;
				}
				// Each qualifying item adds enableNum_ × value_ × 1200 frames, e.g. enableNum_ 2
				// and value_ 1 add 2400 frames, which is 120 seconds in GetRestSecond.
				limit += apdat_.itemData_[n].enableNum_ * apdat_.itemData_[n].value_ * 60 * 20;
			}
			return limit;
		}
		
		public int GetRestNum()
		{
			// Kills still needed, floored at 0 so extra kills never produce a negative count.
			return AppData.ClampMin(GetKillNum() - this.killCount_, 0);
		}
		
		public int GetKillNum()
		{
			return enemyNum_;
		}
		
		public EquipData GetBossEquipData()
		{
			// Scans from the end, so the last row whose first value is 18 supplies the equipment
			// from SCR_EQUIP0; returns null when no row matches.
			for (int n = bossScript_.Length - 1; n >= 0; n--) {
				int[] scr = bossScript_[n];
				if (scr[0] != 18) {
					continue;
				}
				return apdat_.equipData_[scr[SCR_EQUIP0]];
			}
			return null;
		}
		
		/// <summary>
		/// Weighted pick over rows whose first value is 18, using SCR_DEYASUSA as the weight.
		/// Weights 3 on row 0 and 1 on row 2 give a total of 4, so a draw of 0 to 2 returns 0 and a
		/// draw of 3 returns 2.
		/// </summary>
		public int GetRandomEnemyIndex()
		{
			int maxRandom = 0;
			for (int n = 0; n < this.enemyScript_.Length; n++) {
				int[] scr = enemyScript_[n];
				if (scr[0] != 18) {
					continue;
				}
				maxRandom += scr[SCR_DEYASUSA];
			}
			int targetNum = AppData.Random(maxRandom);
			int tookenNum = 0;
			for (int n = 0; n < this.enemyScript_.Length; n++) {
				int[] scr = enemyScript_[n];
				if (scr[0] != 18) {
					continue;
				}
				tookenNum += scr[SCR_DEYASUSA];
				if (targetNum < tookenNum) {
					return n;
				}
			}
			// If the draw passes every weight, the first matching row is returned, and 0 when
			// there is none.
			for (int n = 0; n < this.enemyScript_.Length; n++) {
				int[] scr = enemyScript_[n];
				if (scr[0] != 18) {
					continue;
				}
				return n;
			}
			return 0;
		}
		
		/// <summary>
		/// Fills a four-slot array from the row's three equipment columns into slots 0, 2 and 3; an
		/// id of -1 leaves that slot null, and slot 1 is not set here.
		/// </summary>
		public EquipData[] GetEnemyEquips(int index)
		{
			int[] scr = enemyScript_[index];
			EquipData[] list = new EquipData[4];
			list[0] = scr[SCR_EQUIP0] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP0]];
			list[2] = scr[SCR_EQUIP1] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP1]];
			list[3] = scr[SCR_EQUIP2] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP2]];
			return list;
		}
		
		public EquipData[] GetBossEquips(int index)
		{
			int[] scr = bossScript_[index];
			EquipData[] list = new EquipData[4];
			list[0] = scr[SCR_EQUIP0] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP0]];
			list[2] = scr[SCR_EQUIP1] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP1]];
			list[3] = scr[SCR_EQUIP2] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP2]];
			return list;
		}
		
		/// <summary>
		/// Same as GetBossEquips(int), applied to the last boss row.
		/// </summary>
		public EquipData[] GetBossEquips()
		{
			int[] scr = bossScript_[bossScript_.Length - 1];
			EquipData[] list = new EquipData[4];
			list[0] = scr[SCR_EQUIP0] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP0]];
			list[2] = scr[SCR_EQUIP1] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP1]];
			list[3] = scr[SCR_EQUIP2] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP2]];
			return list;
		}
		
		public EquipData[][] GetEnemyList()
		{
			return _getEquipList(this.enemyScript_);
		}
		
		public EquipData[][] GetBossList()
		{
			return _getEquipList(this.bossScript_);
		}
		
		/// <summary>
		/// Produces one four-slot row per script row; rows whose first value is not 18 stay all
		/// null, so result indices line up with script indices.
		/// </summary>
		private EquipData[][] _getEquipList(int[][] script)
		{
			EquipData[][] list = JTool.MakeArray<EquipData[][]>(new int[]{script.Length, 4});
			for (int n = 0; n < script.Length; n++) {
				int[] scr = script[n];
				if (scr[0] != 18) {
					continue;
				}
				list[n][0] = scr[SCR_EQUIP0] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP0]];
				list[n][2] = scr[SCR_EQUIP1] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP1]];
				list[n][3] = scr[SCR_EQUIP2] == -1 ? null : apdat_.equipData_[scr[SCR_EQUIP2]];
			}
			return list;
		}
		
		/// <summary>
		/// Returns null when the stage drop chance is 0 or index is negative. Otherwise an item
		/// drops when a roll of 0 to 99 is below zakoItemDeyasusa_ plus bonus_ratio plus the first
		/// equipment's takarabakoRatio_, so 20 + 5 + 10 lets rolls 0 to 34 drop. The item is then
		/// chosen uniformly from GetZakoItemList.
		/// </summary>
		public ItemData GetEnemyItem(int index, int bonus_ratio)
		{
			if (zakoItemDeyasusa_ == 0) {
				return null;
			}
			if (index < 0) {
				return null;
			}
			int randomNum = AppData.Random(100);
			int rate = 0;
			rate += bonus_ratio;
			if (enemyScript_[index][SCR_EQUIP0] != -1) {
				rate += apdat_.equipData_[enemyScript_[index][SCR_EQUIP0]].takarabakoRatio_;
			}
			if (randomNum < zakoItemDeyasusa_ + rate) {
				Vector<ItemData> list = GetZakoItemList();
				return list.ElementAt(AppData.Random(list.Size()));
			}
			return null;
		}
		
		/// <summary>
		/// Only TYPE_BOSS stages build a list. It gathers column 1 of every zakoItem_ row from this
		/// stage and from each stage with a lower id, reading stageData_ by id and skipping items
		/// already added; other types return an empty list.
		/// </summary>
		public Vector<ItemData> GetZakoItemList()
		{
			Vector<ItemData> result = new Vector<ItemData>();
			if (type_ == TYPE_BOSS) {
				for (int n = id_; n >= 0; n--) {
					StageData stageData = apdat_.stageData_[n];
					for (int i = 0; i < stageData.zakoItem_.Length; i++) {
						int itemIndex = stageData.zakoItem_[i][1];
						ItemData itemData = apdat_.itemData_[itemIndex];
						if (result.Contains(itemData)) {
							continue;
						}
						result.AddElement(itemData);
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// The last boss row with a set bossItem_ returns that item without a roll, but a zero drop
		/// chance returns null before that check. Other rows roll as in GetEnemyItem, then pick
		/// from this stage's zakoItem_ by the weight in column 0.
		/// </summary>
		public ItemData GetBossItem(int index, int bonus_ratio)
		{
			if (zakoItemDeyasusa_ == 0) {
				return null;
			}
			if (index < 0) {
				return null;
			}
			if (index == bossScript_.Length - 1 && bossItem_ != -1) {
				return (apdat_.itemData_[bossItem_]);
			}
			int randomNum = AppData.Random(100);
			int rate = 0;
			rate += bonus_ratio;
			if (bossScript_[index][SCR_EQUIP0] != -1) {
				rate += apdat_.equipData_[bossScript_[index][SCR_EQUIP0]].takarabakoRatio_;
			}
			if (randomNum < zakoItemDeyasusa_ + rate) {
				int maxRandom = 0;
				for (int i = 0; i < this.zakoItem_.Length; i++) {
					maxRandom += this.zakoItem_[i][0];
				}
				// Weights 1 and 3 give a total of 4, so draw 0 picks row 0 and draws 1 to 3 pick
				// row 1.
				int targetNum = AppData.Random(maxRandom);
				int tookenNum = 0;
				for (int i = 0; i < this.zakoItem_.Length; i++) {
					tookenNum += this.zakoItem_[i][0];
					if (targetNum < tookenNum) {
						return (apdat_.itemData_[zakoItem_[i][1]]);
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Scales money_ by the first equipment's moneyRatio_ as a percentage, where index -1 or a
		/// ratio of 0 or less means 100; money_ 50 at ratio 120 gives 60, and integer division
		/// truncates.
		/// </summary>
		public int GetEnemyMoney(int index)
		{
			int ratio = 100;
			if (index != -1 && enemyScript_[index][SCR_EQUIP0] != -1) {
				ratio = apdat_.equipData_[enemyScript_[index][SCR_EQUIP0]].moneyRatio_;
				if (ratio <= 0) {
					ratio = 100;
				}
			}
			return money_ * ratio / 100;
		}
		
		public int GetBossMoney(int index)
		{
			if (index < 0) {
				return 0;
			}
			int ratio = 100;
			if (index != -1 && bossScript_[index][SCR_EQUIP0] != -1) {
				ratio = apdat_.equipData_[bossScript_[index][SCR_EQUIP0]].moneyRatio_;
				if (ratio <= 0) {
					ratio = 100;
				}
			}
			return money_ * ratio / 100;
		}
		
		public int GetEnemyExp(int index)
		{
			if (index < 0) {
				return 0;
			}
			int ratio = 100;
			if (enemyScript_[index][SCR_EQUIP0] != -1) {
				ratio = apdat_.equipData_[enemyScript_[index][SCR_EQUIP0]].expRatio_;
				if (ratio <= 0) {
					ratio = 100;
				}
			}
			int exp = exp_ * ratio / 100;
			// Adds nanido times the base, giving exp × (1 + nanido): 150 stays 150 on normal,
			// becomes 300 on hard and 450 on very hard.
			exp = exp + (exp * StageShopData.GetNanido());
			return exp;
		}
		
		public int GetBossExp(int index)
		{
			if (index < 0) {
				return 0;
			}
			// Every boss row starts from exp_, then gets the same ratio and difficulty scaling as
			// GetEnemyExp.
			int exp = exp_;
			if (index == bossScript_.Length - 1) {
				exp = exp_;
			} else {
				exp = exp_;
			}
			int ratio = 100;
			if (bossScript_[index][SCR_EQUIP0] != -1) {
				ratio = apdat_.equipData_[bossScript_[index][SCR_EQUIP0]].expRatio_;
				if (ratio <= 0) {
					ratio = 100;
				}
			}
			exp = exp * ratio / 100;
			exp = exp + (exp * StageShopData.GetNanido());
			return exp;
		}
		
		/// <summary>
		/// Uses zakoLevel_ whatever index is passed, plus 25 per difficulty step, clamped to 0 to
		/// 500; 480 at nanido 2 gives 500.
		/// </summary>
		public int GetEnemyLevel(int index)
		{
			int level = zakoLevel_;
			int nanido = StageShopData.GetNanido();
			level = AppData.Clamp(level + (nanido * 25), 0, 500);
			return level;
		}
		
		/// <summary>
		/// Only the last boss row uses bossLevel_; earlier rows use zakoLevel_.
		/// </summary>
		public int GetBossLevel(int index)
		{
			int level = zakoLevel_;
			if (index == bossScript_.Length - 1) {
				level = this.bossLevel_;
			}
			int nanido = StageShopData.GetNanido();
			level = AppData.Clamp(level + (nanido * 25), 0, 500);
			return level;
		}
		
		public StageGroupData GetStageGroupData()
		{
			return apdat_.stageGroupData_[group_];
		}
		
		/// <summary>
		/// Counts stages of the same group in stageData_ order and stops at this one, so the first
		/// stage in its group gets 0; -1 means no stage shares the group.
		/// </summary>
		public int GetStageIndex()
		{
			int result = -1;
			for (int n = 0; n < apdat_.stageData_.Length; n++) {
				if (apdat_.stageData_[n] == null) {
					continue;
				}
				if (apdat_.stageData_[n].group_ != group_) {
					continue;
				}
				if (result == -1) {
					result = 0;
				} else {
					result++;
				}
				if (apdat_.stageData_[n] == this) {
					break;
				}
			}
			return result;
		}
		
		public bool IsClear()
		{
			return clear_ > 0;
		}
		
		public bool IsClearHard()
		{
			return clearHard_ > 0;
		}
		
		public bool IsClearVeryHard()
		{
			return clearVeryHard_ > 0;
		}
		
		/// <summary>
		/// When any findTermScript_ row has 10 in column 1, returns seconds from the current clock
		/// as (23 − hour) hours plus (60 − minute) minutes plus (60 − second) seconds, so 22:30:15
		/// gives 3600 + 1800 + 45 = 5445; otherwise returns -1.
		/// </summary>
		public long GetRestTime()
		{
			for (int j = 0; j < this.findTermScript_.Length; j++) {
				if (findTermScript_[j][1] == 10) {
					int hour = 23 - AppData.GetHour();
					int minute = 60 - AppData.GetMinute();
					int second = 60 - AppData.GetSecond();
					return hour * 60 * 60 + minute * 60 + second;
				}
			}
			return -1;
		}
	}
}
