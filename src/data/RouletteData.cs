/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class RouletteData : RowData
	{
		public RouletteData(int id, string src)
		{
			Load(src);
		}
	}
}
