/*
 * Builds Item records from a fixed name table and passes only the item's id to the store,
 * returning the store's answer. Only ids 0 and 1 exist, and GetItem throws
 * IndexOutOfRangeException for any other id.
 */
using kairo.unity.net;

namespace system.billing
{
	// 課金。購入はアプリストアに問い合わせる。
	public class MyBilling
	{
		public class Item
		{
			public int id_;
			public string name_;
		}

		private static readonly string[] ITEM_NAMES = { "", "製品版" };

		private static MyBilling instance_;

		public static MyBilling GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new MyBilling();
			}
			return instance_;
		}

		public Item GetItem(int id)
		{
			return new Item { id_ = id, name_ = ITEM_NAMES[id] };
		}

		public bool Purchase(Item item)
		{
			return AppStore.GetInstance().Purchase(item.id_);
		}
	}
}
