namespace data
{
	using global::main;

	public class EventData
	{
		/// <summary>
		/// A script column: rows split by '/', values by ',' ("18,0,1,-1,3/18,2,-1,-1,1");
		/// an empty column is an empty script.
		/// </summary>
		public static int[][] ReadScript(string src)
		{
			return AppData.GetInt2Array(src);
		}
	}
}
