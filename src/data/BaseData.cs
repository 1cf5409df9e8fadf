namespace data
{
	/// <summary>
	/// Base of every table row: its id and the flag bits of the row's last column.
	/// </summary>
	public class BaseData
	{
		public int id_;

		public int flag_;

		public bool Check(int flag)
		{
			return (flag_ & flag) != 0;
		}
	}
}
