/*
 * Represents a stage modifier parsed from a tab-separated row, with a saved found state and an
 * enable_ switch set by StageData.StartStage. The static methods GetNanido and GetKazuUp sum
 * value_ over the enabled entries of one type. Difficulty and enemy count are therefore whatever
 * the enabled entries add up to.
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
	
	public class StageShopData : BaseData
	{
		public const int STATE_UNFINDED = 0;
		
		public const int STATE_FINDED = 1;
		
		public const int FLAG_INIT_FIND = 1;
		
		public const int TYPE_TEKINOKAZU_UP = 0;
		
		public const int TYPE_NANIDO_UP = 1;
		
		public const int NANIDO_NORMAL = 0;
		
		public const int NANIDO_HARD = 1;
		
		public const int NANIDO_VERY_HARD = 2;
		
		public static readonly string[] TEXT_NANIDO = new string[]{"ふつう", "難しい", "激ムズ"};

		public static AppData apdat_;
		
		public string name_;
		
		public int icon_;
		
		public int cost_;
		
		public int type_;
		
		public int value_;
		
		public int skill_;
		
		public int state_;
		
		public bool enable_;
		
		public StageShopData() : base()
		{
		}
		
		/// <summary>
		/// id_ is set first, but Load overwrites it with the row's first column.
		/// </summary>
		public StageShopData(int id, string src) : base()
		{
			this.id_ = id;
			Load(src);
		}
		
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(StageShopData.FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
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
			this.cost_ = JInteger.ParseInt(splits[index++]);
			this.type_ = JInteger.ParseInt(splits[index++]);
			this.value_ = JInteger.ParseInt(splits[index++]);
			this.skill_ = JInteger.ParseInt(splits[index++]);
			this.flag_ = JInteger.ParseInt(splits[index++]);
		}
		
		/// <summary>
		/// Writes state_ as one byte, then enable_; Deserialize must read them in the same order.
		/// </summary>
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteByte(os, (sbyte)state_);
			StreamUtil.WriteBoolean(os, enable_);
		}
		
		public void Deserialize(InputStream stream)
		{
			this.state_ = StreamUtil.ReadByte(stream);
			this.enable_ = StreamUtil.ReadBoolean(stream);
		}
		
		/// <summary>
		/// Sums value_ over enabled TYPE_NANIDO_UP entries, e.g. two enabled entries of 1 give 2,
		/// NANIDO_VERY_HARD. Totals above 2 are possible, and callers that compare with 0, 1 or 2
		/// then match none of them.
		/// </summary>
		public static int GetNanido()
		{
			AppData apdat = AppData.GetInstance();
			int result = 0;
			for (int n = 0; n < apdat.stageShopData_.Length; n++) {
				if (apdat.stageShopData_[n] == null) {
					continue;
				}
				if (apdat.stageShopData_[n].type_ != TYPE_NANIDO_UP) {
					continue;
				}
				if (!apdat.stageShopData_[n].enable_) {
					continue;
				}
				result = result + apdat.stageShopData_[n].value_;
			}
			return result;
		}
		
		/// <summary>
		/// Same summation over TYPE_TEKINOKAZU_UP entries; returns 0 when none are enabled.
		/// </summary>
		public static int GetKazuUp()
		{
			AppData apdat = AppData.GetInstance();
			int result = 0;
			for (int n = 0; n < apdat.stageShopData_.Length; n++) {
				if (apdat.stageShopData_[n] == null) {
					continue;
				}
				if (apdat.stageShopData_[n].type_ != TYPE_TEKINOKAZU_UP) {
					continue;
				}
				if (!apdat.stageShopData_[n].enable_) {
					continue;
				}
				result = result + apdat.stageShopData_[n].value_;
			}
			return result;
		}
	}
}
