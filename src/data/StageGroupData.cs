/*
 * Describes a group of stages, parsed from a tab-separated row. It answers questions about its
 * members by scanning the shared stageData_ array for entries whose group_ equals this id_.
 * Listing, clear status and remaining time all go through that scan, and the bonus-time
 * calculation reads the equipment in a character's first slot.
 */
namespace data
{
	using System;
	using global::kairo.unity.graph;
	using global::java;
	using global::java.io;
	using global::java.lang;
	using global::java.util;
	using global::kairo.unity.util;
	using global::game;
	using global::main;
	using global::system.friend;
	using global::system;
	
	public class StageGroupData : BaseData
	{
		public StageGroupData() : base()
		{
		}
		
		public StageGroupData(int no, string src) : base()
		{
			Load(no, src);
		}
		
		public const int STATE_UNFINDED = 0;
		
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int CATEGORY_0 = 0;
		
		public const int CATEGORY_1 = 1;
		
		public const int CATEGORY_END = 2;
		
		public static readonly string[] CATEGORY_NAME = new string[]{"通常", "ﾌﾚﾝﾄﾞと協力"};

		/// <summary>
		/// Shared AppData instance, set lazily by the first Load and read by every member scan.
		/// </summary>
		public static AppData apdat_;
		
		public int sort_;
		
		public string name_;
		
		public int category_;
		
		public int hourMin_;
		
		public int hourMax_;
		
		public int rank_;
		
		public int[][] items_;
		
		public int stageBGSeb_;
		
		public int state_;
		
		public bool new_;
		
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(StageGroupData.FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
			new_ = true;
		}
		
		public void Load(int no, string src)
		{
			if (apdat_ == null) {
				apdat_ = AppData.GetInstance();
			}
			sort_ = no;
			int index = 0;
			string[] splits = StringUtil.Split(src, "\t");
			this.id_ = JInteger.ParseInt(splits[index++]);
			this.name_ = splits[index++];
			this.category_ = JInteger.ParseInt(splits[index++]);
			this.hourMin_ = JInteger.ParseInt(splits[index++]);
			this.hourMax_ = JInteger.ParseInt(splits[index++]);
			this.rank_ = JInteger.ParseInt(splits[index++]);
			this.items_ = AppData.GetInt2Array(splits[index++]);
			this.stageBGSeb_ = JInteger.ParseInt(splits[index++]);
			this.flag_ = JInteger.ParseInt(splits[index++]);
		}
		
		public void ChangeState(int state)
		{
			state_ = state;
		}
		
		public void Serialize(OutputStream os)
		{
		}
		
		public void Deserialize(InputStream stream)
		{
		}
		
		/// <summary>
		/// Keeps only found stages; in CATEGORY_1 groups each stage must also pass
		/// apdat_.CheckTermScript on its findTermScript_.
		/// </summary>
		public java.util.Vector<StageData> GetStageDataList()
		{
			java.util.Vector<StageData> result = new java.util.Vector<StageData>();
			for (int n = 0; n < apdat_.stageData_.Length; n++) {
				if (apdat_.stageData_[n] == null) {
					continue;
				}
				if (id_ != apdat_.stageData_[n].group_) {
					continue;
				}
				if (apdat_.stageData_[n].state_ != StageData.STATE_FINDED) {
					continue;
				}
				if (category_ == CATEGORY_1) {
					if (!apdat_.CheckTermScript(apdat_.stageData_[n].findTermScript_, null)) {
						continue;
					}
				}
				result.AddElement(apdat_.stageData_[n]);
			}
			return result;
		}
		
		public java.util.Vector<StageData> GetAllStageDataList()
		{
			java.util.Vector<StageData> result = new java.util.Vector<StageData>();
			for (int n = 0; n < apdat_.stageData_.Length; n++) {
				if (apdat_.stageData_[n] == null) {
					continue;
				}
				if (id_ != apdat_.stageData_[n].group_) {
					continue;
				}
				result.AddElement(apdat_.stageData_[n]);
			}
			return result;
		}
		
		/// <summary>
		/// True when every member is cleared at some difficulty; a group with no members counts as
		/// cleared.
		/// </summary>
		public bool IsClear()
		{
			java.util.Vector<StageData> list = GetAllStageDataList();
			for (int i = 0; i < list.Size(); i++) {
				StageData stageData = list.ElementAt(i);
				if (!stageData.IsClear() && !stageData.IsClearHard() && !stageData.IsClearVeryHard()) {
					return false;
				}
			}
			return true;
		}
		
		public long GetPatrolSecond()
		{
			return hourMax_ * 60;
		}
		
		/// <summary>
		/// Returns 0 when slot 0 holds no equipment. With hourMin_ 10 and hourMax_ 60 the bounds
		/// are 600 and 3600 and step is 600; that step, num = (id_ + 1) × 5, and the equipment's
		/// level plus rank go to Graph.Easing. rare_ 0 halves the result, and the last step rounds
		/// down to a multiple of 60, e.g. 725 becomes 720.
		/// </summary>
		public long GetBonusSecond(Human human)
		{
			int num = (id_ + 1) * 5;
			game.Equip eq = human.equip_[0];
			if (eq == null) {
				return 0;
			}
			long minSec = hourMin_ * 60;
			long maxSec = hourMax_ * 60;
			long step = (maxSec - minSec) / 5;
			long bonusSec = Graph.Easing(0, step, num, eq.level_ + eq.equipData_.rank_, 0);
			if (eq.equipData_.rare_ == 0) {
				bonusSec /= 2;
			}
			return bonusSec / 60 * 60;
		}
		
		public string GetName()
		{
			// An empty friend-save string gives a placeholder name; otherwise that string is
			// substituted into name_.
			if (StringEx.Length(MyFriend.GetInstance().friSave_.strs[1].Get()) == 0) {
				return Language.LT("？？？？？", String.Empty);
			}
			return StringUtil.Replace(name_, MyFriend.GetInstance().friSave_.strs[1].Get());
		}
		
		/// <summary>
		/// Returns the first positive remaining time among members in stageData_ order, or -1 when
		/// there is none.
		/// </summary>
		public long GetRestTime()
		{
			java.util.Vector<StageData> list = GetAllStageDataList();
			for (int i = 0; i < list.Size(); i++) {
				StageData stageData = list.ElementAt(i);
				if (stageData.GetRestTime() > 0) {
					return stageData.GetRestTime();
				}
			}
			return -1;
		}
	}
}
