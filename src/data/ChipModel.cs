namespace data
{
	using global::java.lang;

	/// <summary>
	/// A building part; cost_ is what one owned piece counts in AppData.GetTotalBuildingCost.
	/// </summary>
	public class ChipModel : RowData
	{
		public int cost_;

		public ChipModel(int id, string src)
		{
			string[] splits = Load(src);
			this.cost_ = JInteger.ParseInt(splits[2]);
		}
	}
}
