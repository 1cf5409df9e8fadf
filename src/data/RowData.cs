namespace data
{
	using System;
	using global::java.io;
	using global::java.lang;
	using global::kairo.unity.util;

	/// <summary>
	/// A row "id, name, [own columns], flag" with a found state, the base of the small tables.
	/// Only state_ and new_ are saved.
	/// </summary>
	public class RowData : BaseData
	{
		public const int STATE_UNFINDED = 0;

		public const int STATE_FINDED = 1;

		public const int STATE_GETTED = 2;

		public const int FLAG_INIT_FIND = 1;

		public string name_;

		public int state_;

		public bool new_;

		/// <summary>
		/// Reads id, name and flag (the last column) and returns the columns, so a subclass reads
		/// its own from index 2.
		/// </summary>
		protected string[] Load(string src)
		{
			string[] splits = StringUtil.Split(src, "\t");
			this.id_ = JInteger.ParseInt(splits[0]);
			this.name_ = splits[1];
			this.flag_ = JInteger.ParseInt(splits[splits.Length - 1]);
			return splits;
		}

		public virtual void NewGame()
		{
			state_ = Check(FLAG_INIT_FIND) ? STATE_FINDED : STATE_UNFINDED;
			new_ = false;
		}

		public virtual void Serialize(OutputStream os)
		{
			StreamUtil.WriteByte(os, (sbyte)state_);
			StreamUtil.WriteBoolean(os, new_);
		}

		public virtual void Deserialize(InputStream stream)
		{
			state_ = StreamUtil.ReadByte(stream);
			new_ = StreamUtil.ReadBoolean(stream);
		}
	}
}
