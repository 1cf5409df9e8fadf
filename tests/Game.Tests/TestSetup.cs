using System;
using System.IO;
using kairo.common.cfg;
using kairo.unity;
using main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class TestSetup
    {
        // Boots the program as Program.cs does, on an empty save folder, and leaves the title current.
        public static Host Boot()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
            Environment.SetEnvironmentVariable("GAME_SERVER_DOWN", null);
            Config.DEBUG_CMD_DEV = false;
            var host = new Host(AppData.GetInstance().frmBoot_);
            host.Execute("frames 1");
            return host;
        }
    }
}
