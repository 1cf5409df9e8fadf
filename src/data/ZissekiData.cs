/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class ZissekiData : RowData
	{
		public ZissekiData(int id, string src)
		{
			Load(src);
		}
	}
}
