/*
 * Tracks a levelled entry whose thresholds come from the exp_ table in its tab-separated row, with
 * state, level and progress saved. Level starts at 1, and exp_[level − 1] is the amount needed to
 * pass that level. AddNum accumulates progress up to that amount, and Levelup advances the level
 * and resets progress.
 */
namespace data
{
	using System;
	using global::java.io;
	using global::java;
	using global::java.lang;
	using global::kairo.unity.util;
	using global::main;
	using global::system;
	
	public class SyumiData : BaseData
	{
		public SyumiData() : base()
		{
		}
		
		public SyumiData(int id, string src) : base()
		{
			this.id_ = id;
			Load(src);
		}
		
		public const int STATE_UNFINDED = 0;
		
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int LEVEL_MAX = 6;
		
		public const int TOKUI_CHIKARA = 0;
		
		public const int TOKUI_HATAKE = 1;
		
		public const int TOKUI_SAKANA = 2;
		
		public const int TOKUI_ANAHORI = 3;
		
		public const int MAX_LEVEL = 99;

		public static AppData apdat_;
		
		public string name_;
		
		public int icon_;
		
		public int tokui_;
		
		public int[] exp_;
		
		public int state_;
		
		public int level_;
		
		public int num_;
		
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(SyumiData.FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
			this.level_ = 1;
			this.num_ = 0;
		}
		
		public void ChangeState(int state)
		{
			state_ = state;
		}
		
		public void Load(string src)
		{
			if (apdat_ == null) {
				apdat_ = AppData.GetInstance();
			}
			int index = 0;
			string[] splits = StringUtil.Split(src, "\t");
			this.id_ = JInteger.ParseInt(splits[index++]);
			this.name_ = splits[index++];
			this.icon_ = JInteger.ParseInt(splits[index++]);
			this.tokui_ = JInteger.ParseInt(splits[index++]);
			this.exp_ = AppData.GetIntArray(splits[index++]);
			this.flag_ = JInteger.ParseInt(splits[index++]);
		}
		
		/// <summary>
		/// Writes state_ as a byte, then level_ and num_; Deserialize reads them in the same order.
		/// </summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteByte(os, (sbyte)state_);
			StreamUtil.WriteInt(os, level_);
			StreamUtil.WriteInt(os, num_);
		}
		
		public void Deserialize(InputStream stream)
		{
			state_ = StreamUtil.ReadByte(stream);
			level_ = StreamUtil.ReadInt(stream);
			num_ = StreamUtil.ReadInt(stream);
		}
		
		/// <summary>
		/// One more than the level, e.g. 2 at level 1.
		/// </summary>
		public int GetNinzuuMax()
		{
			return this.level_ + 1;
		}
		
		public int GetLevel()
		{
			return level_;
		}
		
		public int GetNextExp()
		{
			return GetNextExp(level_);
		}
		
		/// <summary>
		/// Past the end of the table there is no next threshold, so int.MaxValue; with exp_ {10,
		/// 30} this returns 10 at level 1, 30 at level 2 and int.MaxValue at level 3.
		/// </summary>
		public int GetNextExp(int level)
		{
			if ((level - 1) >= exp_.Length) {
				return int.MaxValue;
			}
			return exp_[level - 1];
		}
		
		public int GetRestExp()
		{
			return GetRestExp(level_);
		}
		
		/// <summary>
		/// Returns 0 past the end of the table instead of reading out of range.
		/// </summary>
		public int GetRestExp(int level)
		{
			if ((level - 1) >= exp_.Length) {
				return 0;
			}
			return exp_[level - 1] - num_;
		}
		
		/// <summary>
		/// Caps the level at exp_.Length + 1, which is 3 for a two-entry table, and clears progress
		/// even when the cap holds the level.
		/// </summary>
		public void Levelup()
		{
			level_ = AppData.ClampMax(level_ + 1, exp_.Length + 1);
			num_ = 0;
		}
		
		/// <summary>
		/// Progress stops at the current threshold, e.g. num_ 8 plus 5 with threshold 10 gives 10;
		/// at the top level the cap is int.MaxValue.
		/// </summary>
		public void AddNum(int add)
		{
			num_ = AppData.ClampMax((num_ + add), GetNextExp());
		}
	}
}
