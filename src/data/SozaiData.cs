/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class SozaiData : RowData
	{
		public SozaiData(int id, string src)
		{
			Load(src);
		}
	}
}
