/*
 * Holds one entry parsed from a tab-separated row, and only its found state is saved. NewGame sets
 * that state from FLAG_INIT_FIND, and GetSecond converts the stored minutes to seconds.
 */
namespace data
{
	using System;
	using global::java;
	using global::java.io;
	using global::java.lang;
	using global::kairo.unity.util;
	using global::main;
	using global::system;
	
	public class SyouhinData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;

		public static AppData apdat_;
		
		public string name_;
		
		public int icon_;
		
		public int rank_;
		
		public int price_;
		
		public int minute_;
		
		public int exp_;
		
		public int[] sozai_;
		
		public int[][] execScript_;
		
		public int state_;
		
		public SyouhinData() : base()
		{
		}
		
		public SyouhinData(int id, string src) : base()
		{
			this.id_ = id;
			Load(src);
		}
		
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(SyouhinData.FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
		}
		
		/// <summary>
		/// Columns in order: id, name, icon, rank, price, minutes, exp, a sozai_ integer list, a
		/// script and flags. The id from column 0 replaces the one passed to the constructor.
		/// </summary>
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
			this.rank_ = JInteger.ParseInt(splits[index++]);
			this.price_ = JInteger.ParseInt(splits[index++]);
			this.minute_ = JInteger.ParseInt(splits[index++]);
			this.exp_ = JInteger.ParseInt(splits[index++]);
			this.sozai_ = AppData.GetIntArray(splits[index++]);
			this.execScript_ = EventData.ReadScript(splits[index++]);
			this.flag_ = JInteger.ParseInt(splits[index++]);
		}
		
		public void ChangeState(int state)
		{
			state_ = state;
		}
		
		/// <summary>
		/// Only state_ is saved, as one signed byte; Deserialize reads back that single byte.
		/// </summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteByte(os, (sbyte)state_);
		}
		
		public void Deserialize(InputStream stream)
		{
			this.state_ = StreamUtil.ReadByte(stream);
		}
		
		/// <summary>
		/// minute_ 15 gives 900.
		/// </summary>
		public int GetSecond()
		{
			return this.minute_ * 60;
		}
	}
}
