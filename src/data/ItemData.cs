namespace data
{
	using global::java.io;
	using global::java.lang;
	using global::kairo.unity.util;

	/// <summary>
	/// An item: found from the start when level_ is within the player's level (AppData.NewData),
	/// num_ owned, enableNum_ of them in use. Time items (flag 536870912) add value_ minutes a use.
	/// </summary>
	public class ItemData : RowData
	{
		public int level_;

		public int value_;

		public int num_;

		public int enableNum_;

		public ItemData(int id, string src)
		{
			string[] splits = Load(src);
			this.level_ = JInteger.ParseInt(splits[2]);
			this.value_ = JInteger.ParseInt(splits[3]);
		}

		public override void NewGame()
		{
			base.NewGame();
			num_ = 0;
			enableNum_ = 0;
		}

		public override void Serialize(OutputStream os)
		{
			base.Serialize(os);
			StreamUtil.WriteInt(os, num_);
			StreamUtil.WriteInt(os, enableNum_);
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			num_ = StreamUtil.ReadInt(stream);
			enableNum_ = StreamUtil.ReadInt(stream);
		}
	}
}
