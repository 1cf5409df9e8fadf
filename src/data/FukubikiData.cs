/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class FukubikiData : RowData
	{
		public FukubikiData(int id, string src)
		{
			Load(src);
		}
	}
}
