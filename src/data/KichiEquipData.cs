/*
 * Table row with the shared columns only; GetName returns the name column.
 */
namespace data
{
	public class KichiEquipData : RowData
	{
		public KichiEquipData(int id, string src)
		{
			Load(src);
		}

		public string GetName()
		{
			return name_;
		}
	}
}
