namespace data
{
	using global::java.lang;
	using global::kairo.unity.ui;

	/// <summary>
	/// A staff member or enemy type; the ratios are percentages of a stage's drop chance, money
	/// and experience. FLAG_INIT_FIND also puts one in the owned list at a new game.
	/// </summary>
	public class EquipData : RowData
	{
		public int type_;

		public int rank_;

		public int rare_;

		public int takarabakoRatio_;

		public int moneyRatio_;

		public int expRatio_;

		public EquipData(int id, string src)
		{
			string[] splits = Load(src);
			int index = 2;
			this.type_ = JInteger.ParseInt(splits[index++]);
			this.rank_ = JInteger.ParseInt(splits[index++]);
			this.rare_ = JInteger.ParseInt(splits[index++]);
			this.takarabakoRatio_ = JInteger.ParseInt(splits[index++]);
			this.moneyRatio_ = JInteger.ParseInt(splits[index++]);
			this.expRatio_ = JInteger.ParseInt(splits[index++]);
		}

		/// <summary>
		/// The art is missing: a blank 8x8 figure standing on (x, y), stepping every other frame.
		/// </summary>
		public void DrawTitle(Graphics g, int x, int y, int seb, int frame)
		{
			g.FillRect(x - 4, y - 8 - frame % 2, 8, 8);
		}
	}
}
