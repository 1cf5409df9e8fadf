/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class YuudouTextData : RowData
	{
		public YuudouTextData(int id, string src)
		{
			Load(src);
		}
	}
}
