/*
 * Tests that drive the program through Host text commands such as key, touch, hold, wait and
 * frames. They check each command's output, which starts with the form stack written as "forms: A
 * > B" and then lists screen text, volume, BGM and browser lines. The tests cover the title, new
 * game, continuing through the friend select, a server outage, a corrupt save, the exit dialog,
 * the web site, the secret form, purchase, the friend form, the debug reset and cursor clamping.
 * State is shared through the AppData singleton, environment variables, Config flags and
 * AppStore.paid_, and the tests that change these put them back in finally blocks.
 */
using System;
using kairo.common.cfg;
using kairo.unity;
using kairo.unity.io;
using kairo.unity.net;
using main;
using system.friend;
using Xunit;

namespace Game.Tests
{
    public class TitleTests
    {
        // Runs the commands in order and returns what the last one printed.
        private static string Run(Host host, string commands)
        {
            // Commands are split on '|' and run in turn on one host, and only the last output is
            // kept.
            string o = null;
            foreach (string c in commands.Split('|'))
            {
                o = host.Execute(c);
            }
            return o;
        }

        // A new game in the fresh slot 0, then a second start on the same save folder.
        private static Host Restart()
        {
            // The first host starts a new game, which writes slot 0. A second Host on frmBoot_
            // then boots again on the same save folder, and one frame brings it to the title.
            Run(TestSetup.Boot(), "key select|key select");
            var host = new Host(AppData.GetInstance().frmBoot_);
            host.Execute("frames 1");
            return host;
        }

        [Fact]
        public void StartShowsTheTitle()
        {
            TestSetup.Boot();
            string o = new Host(AppData.GetInstance().frmBoot_).Execute("frames 2");
            string id = MyFriend.GetInstance().GetFriendID();
            Assert.StartsWith("forms: TitleForm\n", o);
            Assert.Contains(": ver2.03\n", o);
            // The friend ID is printed with CommaSeparate, and the regex needs at least one comma
            // group, so the ID has four or more digits.
            Assert.Contains(": MyID " + AppData.CommaSeparate(long.Parse(id)) + "\n", o);
            Assert.Matches(@"MyID \d{1,3}(,\d{3})+\n", o);
            Assert.Contains(": Lite版\n", o);
            Assert.Contains(": サイト\n", o);
            Assert.Contains(": 終了\n", o);
            // Both volume channels start at 153, and channel 0 is not muted.
            Assert.Contains("volume: 0 153\nmute: 0 False\nvolume: 1 153\n", o);
            Assert.Contains("bgm: 12\n", o);
        }

        [Fact]
        public void NewGameSavesTheSlotAndShowsTheGame()
        {
            var host = TestSetup.Boot();
            // The first select stays on the title and the second enters the game.
            Assert.StartsWith("forms: TitleForm\n", host.Execute("key select"));
            Assert.StartsWith("forms: GameForm\n", host.Execute("key select"));
            AppData apdat = AppData.GetInstance();
            Assert.Equal(0, apdat.sysSave_.ints[6]);
            // Starting a new game writes record 1 of store 0.
            Assert.NotNull(RecordStore.ReadRecord(0, 1));
        }

        [Theory]
        [InlineData("key select", "forms: GameForm\n")]
        [InlineData("key soft1", "forms: TitleForm\n")]
        public void ContinueGoesThroughTheFriendSelect(string commands, string forms)
        {
            var host = Restart();
            host.Execute("key select");
            // The second select's output shows the friend select, and the wait that follows lets
            // it settle before the last command.
            string o = host.Execute("key select");
            host.Execute("wait 2000");
            Assert.StartsWith("forms: TitleForm > FriendForm\n", o);
            Assert.Contains(": >たろう\n", o);
            // From the friend select, select goes on into the game, while soft1 returns to the
            // title.
            Assert.StartsWith(forms, Run(host, commands + "|frames 1"));
        }

        [Fact]
        public void ContinueWithTheServerDownEndsInTheExitDialog()
        {
            var host = Restart();
            // The variable is set only after Restart so that the first boot is unaffected. The
            // finally block clears it again for the tests that follow.
            Environment.SetEnvironmentVariable("GAME_SERVER_DOWN", "1");
            try
            {
                Run(host, "key select|key select|wait 2000");
                // The program does not end while the message is showing. Dismissing it leaves no
                // forms and sets ended_.
                Assert.False(host.ended_);
                string o = host.Execute("frames 1");
                Assert.StartsWith("forms: SubForm\n", o);
                Assert.Contains(": 通信を許可し電波状態を確認して下さい。\n", o);
                Assert.StartsWith("forms:\n", host.Execute("key select"));
                Assert.True(host.ended_);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_DOWN", null);
            }
        }

        [Fact]
        public void ContinueOfACorruptSlotShowsTheLoadFailure()
        {
            var host = Restart();
            // Record 1 of store 0 is overwritten with three bytes so that loading it fails;
            // dismissing the failure returns to the title.
            RecordStore.OpenRecordStore(0).WriteRecord(1, new byte[] { 1, 2, 3 });
            string o = Run(host, "key select|key select|wait 2000|frames 1");
            Assert.StartsWith("forms: TitleForm > SubForm\n", o);
            Assert.Contains(": ロードに失敗しました\n", o);
            Assert.StartsWith("forms: TitleForm\n", host.Execute("key select"));
        }

        [Fact]
        public void WithoutAFriendIdOrASavedSlotStartIsANewGame()
        {
            var host = Restart();
            // Store 2 is emptied and MyFriend is reloaded from it, after which two selects lead
            // straight into the game.
            RecordStore.OpenRecordStore(2).RemoveAllRecord();
            MyFriend.GetInstance().Load();
            Assert.StartsWith("forms: GameForm\n", Run(host, "key select|key select"));
        }

        [Theory]
        [InlineData("key select", "forms:\n")]
        [InlineData("key down|key select", "forms: TitleForm\n")]
        public void ExitAsksFirst(string commands, string forms)
        {
            var host = TestSetup.Boot();
            // Soft2 opens the exit confirmation with the cursor on はい. Select then ends the
            // program, while down and select go back to the title.
            string o = host.Execute("key soft2");
            Assert.StartsWith("forms: TitleForm > SubForm\n", o);
            Assert.Contains(": ゲームを終了します\n", o);
            Assert.Contains(": >はい\n", o);
            Assert.StartsWith(forms, Run(host, commands));
            // ended_ is true only in the case that leaves no forms.
            Assert.Equal(forms == "forms:\n", host.ended_);
        }

        [Theory]
        [InlineData("key soft1")]
        [InlineData("touch 30 0 5")]
        public void WebSiteOpens(string command)
        {
            Assert.Contains("browser: http://localhost/\n", TestSetup.Boot().Execute(command));
        }

        [Fact]
        public void SecretFormNeedsALongPress()
        {
            var host = TestSetup.Boot();
            Assert.StartsWith("forms: TitleForm\n", host.Execute("hold pound 80"));
            // A hold of 80 on pound is not enough and 81 opens SpForm, so the threshold lies
            // between the two.
            Assert.StartsWith("forms: TitleForm > SpForm\n", host.Execute("hold pound 81"));
            Assert.StartsWith("forms: TitleForm\n", host.Execute("key select"));
            // Two touches 5100 ms apart also open SpForm.
            Assert.StartsWith("forms: TitleForm > SpForm\n", Run(host, "touch 30 0 0|wait 5100|touch 30 0 13"));
        }

        [Fact]
        public void PurchaseIsRefusedUnlessTheStorePays()
        {
            var host = TestSetup.Boot();
            string o = host.Execute("touch 2 1000 5");
            Assert.StartsWith("forms: TitleForm > BillingForm\n", o);
            Assert.Contains(": 製品版\n", o);
            // While paid_ is false, the store refuses the purchase.
            Assert.Contains(": 購入できませんでした\n", host.Execute("key select"));
            AppStore.GetInstance().paid_ = true;
            try
            {
                Assert.Contains(": 購入しました\n", host.Execute("key select"));
            }
            finally
            {
                // Resetting paid_ in finally keeps the other tests on the unpaid path.
                AppStore.GetInstance().paid_ = false;
            }
            // Even after a paid purchase, TRIAL_VERSION stays true.
            Assert.True(Config.TRIAL_VERSION);
            Assert.StartsWith("forms: TitleForm\n", host.Execute("key soft1"));
        }

        [Fact]
        public void FriendShowsARandomFriend()
        {
            var host = TestSetup.Boot();
            string o = host.Execute("touch 2 1001 5");
            Assert.StartsWith("forms: TitleForm > FriendForm\n", o);
            // The friend shown is one of three names.
            Assert.Matches(": (たろう|はなこ|ごんべえ)\n", o);
            Assert.StartsWith("forms: TitleForm\n", host.Execute("key select"));
        }

        [Fact]
        public void DebugResetOnlyWithTheDevFlag()
        {
            var host = TestSetup.Boot();
            AppData apdat = AppData.GetInstance();
            apdat.sysSave_.ints[2] = 5;
            // Without DEBUG_CMD_DEV, a hold of 5 on pound changes nothing.
            Assert.StartsWith("forms: TitleForm\n", host.Execute("hold pound 5"));
            Config.DEBUG_CMD_DEV = true;
            try
            {
                // With the flag set, the same hold returns to BootForm. One frame later the title
                // is back, system save entry 2 is cleared and record 1 of store 1 is written.
                Assert.StartsWith("forms: BootForm\n", host.Execute("hold pound 5"));
                Assert.StartsWith("forms: TitleForm\n", host.Execute("frames 1"));
                Assert.Equal(0, apdat.sysSave_.ints[2]);
                Assert.NotNull(RecordStore.ReadRecord(1, 1));
            }
            finally
            {
                Config.DEBUG_CMD_DEV = false;
            }
        }

        [Fact]
        public void GameStartsWithTheCameraOnTheSavedCursor()
        {
            AppData apdat = AppData.GetInstance();
            Run(TestSetup.Boot(), "key select|key select");
            apdat.save_.ints[(int)SAVE_INT.CURSOR_X] = 300;
            apdat.save_.ints[(int)SAVE_INT.CURSOR_Y] = 200;
            apdat.OnSaveGame();
            var host = new Host(apdat.frmBoot_);
            Assert.StartsWith("forms: GameForm\n", Run(host, "frames 1|key select|key select|wait 2000|key select|frames 1"));
            // The saved cursor of 300,200 gives a camera of 180,80, which is the cursor minus 120
            // on each axis.
            Assert.Equal((180, 80), (apdat.frmGame_.camX_, apdat.frmGame_.camY_));
        }

        [Theory]
        [InlineData(-10, 200, 0, 200, 0, 80)]
        [InlineData(1000, 200, 474, 200, 240, 80)]
        [InlineData(300, -10, 300, 0, 180, 0)]
        [InlineData(300, 1000, 300, 474, 180, 240)]
        public void SetCursorStaysInTheView(int x, int y, int cx, int cy, int camX, int camY)
        {
            Run(TestSetup.Boot(), "key select|key select");
            AppData apdat = AppData.GetInstance();
            // In these rows the cursor is clamped to 0..474, and the camera follows at the cursor
            // minus 120, clamped to 0..240. For example, 1000 becomes 474, and 474 - 120 = 354 is
            // clamped to 240.
            apdat.frmGame_.SetCursor(x, y);
            Assert.Equal(new[] { cx, cy, camX, camY }, new[] {
                apdat.save_.ints[(int)SAVE_INT.CURSOR_X], apdat.save_.ints[(int)SAVE_INT.CURSOR_Y],
                apdat.frmGame_.camX_, apdat.frmGame_.camY_ });
        }
    }
}
