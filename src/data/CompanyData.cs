/*
 * Holds one company row parsed from a tab-separated line, its per-save progress state, and the
 * figures derived for display. Load fills the fixed columns and caches the shared AppData instance
 * in a static field that the later getters read, so Load must have run at least once before
 * GetShisan, GetSpeed or the script helpers are used. The ID_0 entry is special: its shisan and
 * speed come from AppData money, building cost and the shisan of companies in STATE_GETTED, while
 * other entries return their loaded values. Serialize and Deserialize save only state_ and new_.
 */
namespace data
{
	using System;

	using StreamUtil=kairo.unity.util.StreamUtil;
	using StringUtil=kairo.unity.util.StringUtil;
	using Language=kairo.unity.util.Language;
	using JInteger=java.lang.JInteger;
	using main;
	using Vector=java.util.Vector;
	using InputStream=java.io.InputStream;
	using OutputStream=java.io.OutputStream;
	using SubForm=form.SubForm;

	public class CompanyData : BaseData
	{
		// 実装体===========================================================

		// ステータス
		public const int STATE_UNFINDED = 0;
		public const int STATE_FINDED = 1;
		public const int STATE_GETTED = 2;

		public const int FLAG_INIT_FIND = 1;

		/// <summary>
		/// Shared by every instance and set lazily by the first Load call.
		/// </summary>
		static public AppData apdat_;

		public String name_;
		public int icon_;
		int shisan_;
		int speed_;
		public int category_;
		public int categoryValue_;
		public int skillCost_;
		public String explain_;
		public int[][] execScript_;
		public int kabuka_;
		public int kabusuu_;
		public int kabukaLowRating_;
		public int kabukaHighRating_;
		public int enemyShisan_;
		public int enemySpeed_;
		public int pace_;
		public int seed_;
		public int kounyuuLowRating_;
		public int kounyuuHighRating_;
		public int[][] findTermScript_;

		public int state_;
		public int sort_;
		public bool new_;

		public const int ID_0 = 0;

		public CompanyData()
		{

		}
		public CompanyData(int id, String src)
		{
			// sort_ keeps the id passed in, while Load overwrites id_ from the row's first column,
			// so the two can differ.
			sort_ = id;
			Load(src);
		}
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);

			// Entries carrying FLAG_INIT_FIND start a new game already found.
			if (Check(FLAG_INIT_FIND))
			{
				ChangeState(STATE_FINDED);
			}

			// new_ is set for every company other than ID_0 and is not cleared here, so ID_0 keeps
			// whatever value it had.
			if (id_ != ID_0)
			{
				new_ = true;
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
			// Columns must appear in exactly this order, with id_ first and flag_ last; a row with
			// fewer columns fails on the array index.
			String[] ss = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(ss[n++]);

			this.name_ = ss[n++];
			// A name containing "Cafeteria" is left untouched even if it also holds a separate
			// "Cafe".
			if (this.name_.Contains("Cafe") &&
				!this.name_.Contains("Cafeteria"))
			{
				this.name_ = this.name_.Replace("Cafe", "Café");
			}
			this.icon_ = JInteger.ParseInt(ss[n++]);
			this.shisan_ = JInteger.ParseInt(ss[n++]);
			this.speed_ = JInteger.ParseInt(ss[n++]);
			this.category_ = JInteger.ParseInt(ss[n++]);
			this.categoryValue_ = JInteger.ParseInt(ss[n++]);
			this.skillCost_ = JInteger.ParseInt(ss[n++]);
			this.explain_ = ss[n++];
			this.execScript_ = EventData.ReadScript(ss[n++]);
			this.kabuka_ = JInteger.ParseInt(ss[n++]);
			this.kabusuu_ = JInteger.ParseInt(ss[n++]);
			this.kabukaLowRating_ = JInteger.ParseInt(ss[n++]);
			this.kabukaHighRating_ = JInteger.ParseInt(ss[n++]);
			this.enemyShisan_ = JInteger.ParseInt(ss[n++]);
			this.enemySpeed_ = JInteger.ParseInt(ss[n++]);
			this.pace_ = JInteger.ParseInt(ss[n++]);
			this.seed_ = JInteger.ParseInt(ss[n++]);
			this.kounyuuLowRating_ = JInteger.ParseInt(ss[n++]);
			this.kounyuuHighRating_ = JInteger.ParseInt(ss[n++]);
			this.findTermScript_ = EventData.ReadScript(ss[n++]);

			flag_ = JInteger.ParseInt(ss[n++]);
		}

		// ファイル
		// 利用中
		public void Serialize(OutputStream os)
		{
			// Deserialize reads these two values back in the same order, so any added field needs
			// the same change in both methods.
			StreamUtil.WriteByte(os, (sbyte)this.state_);

			StreamUtil.WriteBoolean(os, this.new_);
		}

		public void Deserialize(InputStream stream)
		{
			this.state_ = StreamUtil.ReadByte(stream);

			this.new_ = StreamUtil.ReadBoolean(stream);
		}

		public int GetShisan()
		{
			int shisan = shisan_;
			if (id_ == ID_0)
			{
				// Example for ID_0: shisan_ 100, money 1000 and building cost 400 give 100 + 1000
				// + 200 = 1300, times 10 is 13000; the child companies' shisan is then added
				// unscaled.
				shisan += (int)apdat_.GetMoney();
				shisan += apdat_.GetTotalBuildingCost() * 50 / 100;
				shisan *= 10;
				shisan += GetChildCompanyShisan();
			}
			return shisan;
		}

		public int GetEnemyShisan()
		{
			return enemyShisan_;
		}

		public int GetSpeed()
		{
			int speed = speed_;
			if (id_ == ID_0)
			{
				// Example: shisan 13000 gives 13000 × 150 / 10000 = 195; shisan 50 gives 0 by
				// integer division, which the floor below raises to 1.
				speed = GetShisan() * 150 / 10000;
				if (speed < 1)
				{ 
					speed = 1;
				}
			}
			return speed;
		}

		public int GetEnemySpeed()
		{
			return enemySpeed_;
		}

		public int GetCompanyNum()
		{
			int ret = 0;

			// Only ID_0 counts; every other company returns 0. Null slots are skipped and only
			// entries in STATE_GETTED are counted.
			if (id_ == ID_0)
			{
				for (int n = 0; n < apdat_.companyData_.Length; n++)
				{
					if (apdat_.companyData_[n] == null)
					{
						continue;
					}

					if (apdat_.companyData_[n].state_ != STATE_GETTED)
					{
						continue;
					}

					++ret;
				}
			}

			return ret;
		}

		public int GetChildCompanyShisan()
		{
			int ret = 0;

			if (id_ == ID_0)
			{
				for (int n = 0; n < apdat_.companyData_.Length; n++)
				{
					if (apdat_.companyData_[n] == null)
					{
						continue;
					}

					if (apdat_.companyData_[n].state_ != STATE_GETTED)
					{
						continue;
					}

					// Uses the raw loaded shisan_ rather than GetShisan, so ID_0 does not recurse
					// into itself even when its own slot is in STATE_GETTED.
					ret += apdat_.companyData_[n].shisan_;
				}
			}

			return ret;
		}

		public SubForm ExecScript()
		{
			// An empty script means there is nothing to run.
			if (execScript_.Length == 0)
			{
				return null;
			}

			return apdat_.ExecuteScript(
					execScript_, false, null, null, 0);
		}

		public String GetRewardText()
		{
			if (execScript_.Length == 0)
			{
				return Language.LT("報酬なし");
			}

			// Only the first instruction is inspected: element 0 picks which AppData table to read
			// and element 1 indexes into it. GetIconFrame and GetExplainText branch on the same
			// codes, so a new code must be added to all three.
			if (execScript_[0][0] == 10)
			{
				return apdat_.chipModels_[execScript_[0][1]].name_;
			}
			else if (execScript_[0][0] == 19)
			{
				return apdat_.equipData_[execScript_[0][1]].name_;
			}
			else if (execScript_[0][0] == 20)
			{
				return apdat_.equipData_[execScript_[0][1]].name_;
			}
			else if (execScript_[0][0] == 9)
			{
				return apdat_.itemData_[execScript_[0][1]].name_;
			}
			else if (execScript_[0][0] == 11)
			{
				return apdat_.itemData_[execScript_[0][1]].name_;
			}
			else if (execScript_[0][0] == 41)
			{
				return apdat_.kichiEquipData_[execScript_[0][1]].GetName();
			}
			else if (execScript_[0][0] == 13)
			{
				return Language.LT("マップの拡張");
			}

			return Language.LT("報酬なし");
		}

		public int GetIconFrame()
		{
			if (execScript_.Length == 0)
			{
				return -1;
			}

			if (execScript_[0][0] == 10)
			{
				return 0;
			}
			else if (execScript_[0][0] == 19)
			{
				// For this code the frame follows the equipment's type_: 2 and 3 map to
				// themselves, anything else to 6.
				if (apdat_.equipData_[execScript_[0][1]].type_ == 2)
				{
					return 2;
				}
				else if (apdat_.equipData_[execScript_[0][1]].type_ == 3)
				{
					return 3;
				}
				else
				{
					return 6;
				}
			}
			else if (execScript_[0][0] == 20)
			{
				// type_ 2 gives frame 2, any other type gives 3.
				return apdat_.equipData_[execScript_[0][1]].type_ == 2 ? 2 : 3;
			}
			else if (execScript_[0][0] == 9)
			{
				return 5;
			}
			else if (execScript_[0][0] == 11)
			{
				return 5;
			}
			else if (execScript_[0][0] == 13)
			{
				return 1;
			}
			else if (execScript_[0][0] == 41)
			{
				return 4;
			}

			return -1;
		}

		public String GetExplainText()
		{
			if (execScript_.Length == 0)
			{
				return Language.LT("なし");
			}

			if (execScript_[0][0] == 10)
			{
				return Language.LT("が手に入る！");
			}
			else if (execScript_[0][0] == 19)
			{
				return Language.LT("が手に入る！");
			}
			else if (execScript_[0][0] == 20)
			{
				return Language.LT("が手に入る！");
			}
			else if (execScript_[0][0] == 9)
			{
				return Language.LT("が手に入る！");
			}
			else if (execScript_[0][0] == 11)
			{
				return Language.LT("が販売開始！");
			}
			else if (execScript_[0][0] == 13)
			{
				return Language.LT("が広がる！");
			}
			else if (execScript_[0][0] == 41)
			{
				return Language.LT("が手に入る！");
			}

			return Language.LT("なし");
		}

		public static int GetKakuduke()
		{
			// Example: 50 list entries give 50 / 7 = 7 by integer division, which is then passed
			// to ClampMax with 23.
			return AppData.ClampMax(
					apdat_.GetKogaisyaList().Size() / 7, 23);
		}
	}
}
