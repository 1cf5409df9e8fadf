// Stand-in for kairo.unity.net's FriendServer and AppStore, the friend server and the app store behind billing.
namespace kairo.unity.net {
using System;

public class FriendServer {
    private static readonly FriendServer instance_ = new FriendServer();
    private readonly Random random_ = new Random();

    public static FriendServer GetInstance() { return instance_; }

    // A new friend ID for the player.
    public long Regist(string name) {
        return random_.Next(10000000, 1000000000);
    }

    public string[] GetFriendNames() { return new[] { "たろう", "はなこ", "ごんべえ" }; }
}

public class AppStore {
    private static readonly AppStore instance_ = new AppStore();

    // Only a test sets it; the store answers unpaid.
    public bool paid_;

    public static AppStore GetInstance() { return instance_; }

    public bool Purchase(int itemId) { return paid_; }
}

}
