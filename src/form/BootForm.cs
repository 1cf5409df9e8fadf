/*
 * Init loads the system settings, the master tables and the common resources from record 3 of
 * store 1, then the friend data, registering a named friend entry when none is registered yet. The
 * first Update then switches to the title form.
 */
using kairo.unity.graph;
using kairo.unity.io;
using kairo.unity.ui;
using main;
using system.friend;

namespace form
{
	// 起動フォーム。データを読み込んでタイトルへ。
	public class BootForm : MyFormBase
	{
		public BootForm() : base(0)
		{
		}

		public override bool Init()
		{
			base.Init();
			AppData apdat = AppData.GetInstance();
			apdat.LoadSystem();
			apdat.LoadMasterData();

			apdat.resCom_ = new ResourceManager(null, null, null, null, null, null, null);
			apdat.resCom_.Load(RecordStore.ReadRecord(1, 3), 3);

			MyFriend friend = MyFriend.GetInstance();
			friend.Load();
			if (!system.friend.ui.FriendData.GetInstance().CheckRegistFriend())
			{
				friend.Regist(LT("すこやか農園"));
			}
			return true;
		}

		public override bool Update()
		{
			return FormManager.GetInstance().ChangeCurrentForm(new TitleForm());
		}
	}
}
