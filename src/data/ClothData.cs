/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace data
{
	public class ClothData : RowData
	{
		public ClothData(int id, string src)
		{
			Load(src);
		}
	}
}
