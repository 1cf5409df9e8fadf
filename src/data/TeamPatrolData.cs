/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class TeamPatrolData : RowData
	{
		public TeamPatrolData(int id, string src)
		{
			Load(src);
		}
	}
}
