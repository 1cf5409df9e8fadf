/*
 * Table row that keeps only the shared columns: id, name and flag.
 */
namespace game
{
	using global::data;

	public class Character : RowData
	{
		public Character(int id, string src)
		{
			Load(src);
		}
	}
}
