/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class CombinationData : RowData
	{
		public CombinationData(int id, string src)
		{
			Load(src);
		}
	}
}
