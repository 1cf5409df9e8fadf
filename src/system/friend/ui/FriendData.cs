/*
 * Friend helpers. A player counts as registered when the stored friend id is not "0", which is
 * Load's default. GetCurrentForm wraps a name in a FriendForm of type 1, which is display mode.
 */
using kairo.unity.net;
using main;

namespace system.friend.ui
{
	public class FriendData
	{
		private static FriendData instance_;

		public static FriendData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new FriendData();
			}
			return instance_;
		}

		public bool CheckRegistFriend()
		{
			return MyFriend.GetInstance().GetFriendID() != "0";
		}

		public object GetRandomFriend()
		{
			string[] names = FriendServer.GetInstance().GetFriendNames();
			return names[AppData.Random(names.Length)];
		}

		public system.form.FriendForm GetCurrentForm(object friend)
		{
			system.form.FriendForm form = new system.form.FriendForm(1);
			// The cast throws InvalidCastException unless friend is a string or null.
			form.name_ = (string)friend;
			return form;
		}
	}
}
