/*
 * A lazily created singleton that keeps the player's friend id and name in friSave_ and fills them
 * through Load on first access. Load falls back to id "0" and an empty name when the record is
 * missing or parsing it throws. Regist takes a new id from the friend server, rebuilds friSave_,
 * and then writes both strings back to the same record.
 */
using System;
using kairo.unity.io;
using kairo.unity.net;

namespace system.friend
{
	// フレンド情報。strs[0] = フレンドID、strs[1] = 名前。
	public class MyFriend
	{
		private static MyFriend instance_;

		public SecureProperty friSave_;

		public static MyFriend GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new MyFriend();
				instance_.Load();
			}
			return instance_;
		}

		public string GetFriendID()
		{
			return friSave_.strs[0].Get();
		}

		// レコードストア2の1番から読み込む。
		public void Load()
		{
			string[] strs = { "0", "" };
			byte[] data = RecordStore.ReadRecord(2, 1);
			if (data != null)
			{
				try
				{
					Property pro = new Property(0, 0, 0, 2, 0);
					pro.Load(data);
					// strs is replaced only after Load returns, so a throw keeps the defaults.
					strs = pro.strs;
				}
				catch (Exception)
				{
				}
			}
			Set(strs[0], strs[1]);
		}

		public void Regist(string name)
		{
			// If the server call throws, neither friSave_ nor the stored record changes.
			long id = FriendServer.GetInstance().Regist(name);
			Set("" + id, name);

			Property pro = new Property(0, 0, 0, 2, 0);
			pro.strs[0] = friSave_.strs[0].Get();
			pro.strs[1] = name;
			RecordStore rs = RecordStore.OpenRecordStore(2);
			try
			{
				rs.WriteRecord(1, pro.ToByteArray());
			}
			finally
			{
				// The store is closed even when the write throws.
				rs.CloseRecordStore();
			}
		}

		private void Set(string id, string name)
		{
			friSave_ = new SecureProperty(2);
			friSave_.strs[0] = new SecureString(id);
			friSave_.strs[1] = new SecureString(name);
		}
	}
}
