/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class KoseiData : RowData
	{
		public KoseiData(int id, string src)
		{
			Load(src);
		}
	}
}
