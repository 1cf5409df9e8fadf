/*
 * Holds one company-skill row parsed from a tab-separated line, plus its found state for the
 * current save. Load reads the columns in fixed order and caches the shared AppData instance in a
 * static field; NewGame resets state_ according to FLAG_INIT_FIND, and Serialize and Deserialize
 * carry only state_ as a single byte.
 */
namespace data
{
	using System;
	using StreamUtil=kairo.unity.util.StreamUtil;
	using StringUtil=kairo.unity.util.StringUtil;
	using JInteger=java.lang.JInteger;
	using main;
	using InputStream=java.io.InputStream;
	using OutputStream=java.io.OutputStream;

	public class CompanySkillData : BaseData
	{
		// 実装体===========================================================

		// ステータス
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;

		public const int FLAG_INIT_FIND = 1;
		/// <summary>
		/// The flags occupy separate bits, so both can be set together in flag_.
		/// </summary>
		public const int FLAG_ENEMY_USE = 1 << 1;

		public const int SKILL_KABUKA_UP = 0;
		public const int SKILL_KABUKA_DOWN = 1;
		public const int SKILL_SPEED_UP = 2;
		public const int SKILL_SHISAN_DOWN = 3;
		public const int SKILL_KOUNYUUKABUSUU_UP = 4;
		public const int SKILL_SHISAN_KAIHUKU = 5;
		public const int SKILL_SHIKIN_DOWN = 6;

		static public AppData apdat_;

		public String name_;
		public int icon_;
		public String explain_;
		public int skillMoneyRating_;
		public int skillFrame_;
		public int[] skillKouka_;

		public int state_;
		public int useNum_;

		public const int ID_5 = 5;

		public CompanySkillData()
		{

		}
		public CompanySkillData(int id, String src)
		{
			// Load replaces this id_ with the row's first column.
			id_ = id;
			Load(src);
		}
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);

			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_FINDED);
			}
		}
		public void ChangeState(int state)
		{
			this.state_ = state;
		}
		public void Load(String src)
		{
			if (apdat_ == null)
			{
				apdat_ = AppData.GetInstance();
			}

			int n = 0;
			// Columns must appear in exactly this order, with id_ first and flag_ last.
			String[] ss = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(ss[n++]);

			this.name_ = ss[n++];
			this.icon_ = JInteger.ParseInt(ss[n++]);
			this.explain_ = ss[n++];
			this.skillMoneyRating_ = JInteger.ParseInt(ss[n++]);
			this.skillFrame_ = JInteger.ParseInt(ss[n++]);
			// The whole skillKouka_ array comes from this one column, parsed by
			// AppData.GetIntArray.
			this.skillKouka_ = AppData.GetIntArray(ss[n++]);

			flag_ = JInteger.ParseInt(ss[n++]);
		}

		// ファイル
		// 利用中
		public void Serialize(OutputStream os)
		{
			// Only state_ is written, so Deserialize must read exactly this one byte.
			StreamUtil.WriteByte(os, (sbyte)this.state_);
		}

		public void Deserialize(InputStream stream)
		{
			this.state_ = StreamUtil.ReadByte(stream);
		}
	}
}
