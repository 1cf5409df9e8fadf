/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class TeamBattleData : RowData
	{
		public TeamBattleData(int id, string src)
		{
			Load(src);
		}
	}
}
