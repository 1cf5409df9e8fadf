// Stand-in for kairo.unity.io.Http and the game server behind it (in process; GAME_SERVER_DOWN=1 makes it unreachable).
namespace kairo.unity.io {
using System;
using java.lang;

public class Http {
    private static string error_;

    // The server's answer, or null when it cannot be reached.
    public static string Get(string path) {
        if (Environment.GetEnvironmentVariable("GAME_SERVER_DOWN") == "1") {
            error_ = "サーバーに接続できませんでした";
            return null;
        }
        return GameServer.Answer(path);
    }

    public static string PopErrorText() {
        string e = error_;
        error_ = null;
        return e;
    }
}

// The server's info for every path is its clock: Unix time in milliseconds.
internal static class GameServer {
    public static string Answer(string path) { return JSystem.CurrentTimeMillis().ToString(); }
}

}
