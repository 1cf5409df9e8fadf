/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class MapData : RowData
	{
		public MapData(int id, string src)
		{
			Load(src);
		}
	}
}
