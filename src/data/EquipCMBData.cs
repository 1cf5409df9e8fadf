/*
 * Describes a combination row and checks whether a group of humans satisfies it. Load parses the
 * tab-separated columns; IsCombination counts kosei and syumi matches across a Vector of Human
 * objects and reports the count with the index of the first matching human. Nothing is kept per
 * game, so NewGame, Serialize and Deserialize are empty.
 */
namespace data
{
	using System;
	using StreamUtil=kairo.unity.util.StreamUtil;
	using StringUtil=kairo.unity.util.StringUtil;
	using JInteger=java.lang.JInteger;
	using main;
	using game;
	using Vector=java.util.Vector;
	using InputStream=java.io.InputStream;
	using OutputStream=java.io.OutputStream;

	public class EquipCMBData : BaseData
	{
		// 実装体===========================================================

		static public AppData apdat_;

		public const int FLAG_INIT_FIND = 1 << 0;

		public String name_;
		public int kosei1_;
		public int syumi1_;
		public int num_;
		public int para0_;
		public int para1_;

		public EquipCMBData()
		{

		}
		public EquipCMBData(int id, String src)
		{
			id_ = id;
			Load(src);
		}
		public void NewGame()
		{

		}
		public void Load(String src)
		{
			if (apdat_ == null)
			{
				apdat_ = AppData.GetInstance();
			}

			int n = 0;
			String[] ss = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(ss[n++]);

			this.name_ = ss[n++];
			this.kosei1_ = JInteger.ParseInt(ss[n++]);
			this.syumi1_ = JInteger.ParseInt(ss[n++]);
			this.num_ = JInteger.ParseInt(ss[n++]);
			this.para0_ = JInteger.ParseInt(ss[n++]);
			this.para1_ = JInteger.ParseInt(ss[n++]);

			flag_ = JInteger.ParseInt(ss[n++]);
		}

		// ファイル
		// 利用中
		public void Serialize(OutputStream os)
		{

		}

		public void Deserialize(InputStream stream)
		{

		}

		/// <summary>
		/// A single human can count twice by matching both kosei1_ and syumi1_, and -1 in either
		/// field turns that check off. Example: one human matching both gives {2, its index}; a
		/// single match is below 2 and returns {0, -1}.
		/// </summary>
		public int[] IsCombination(Vector humans)
		{
			int num = 0;
			int target = -1;
			for (int n = 0; n < humans.Size(); n++)
			{
				Human human = (Human)humans.ElementAt(n);
				if (kosei1_ != -1 &&
					kosei1_ == human.kosei_)
				{
					num++;
					if (target == -1)
					{
						target = n;
					}
				}
				if (syumi1_ != -1 &&
					syumi1_ == human.syumi_)
				{
					num++;
					if (target == -1)
					{
						target = n;
					}
				}
			}

			if (num < 2)
			{
				num = 0;
				target = -1;
			}
			return new int[]{ num, target };
		}
	}
}
