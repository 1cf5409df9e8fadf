/*
 * Tests for stage setup that fill AppData's shared battle resident list, pick a normal or giant
 * stage from stageData_, push a StageForm and check the result. Every check starts from
 * StartStage, which boots, builds the residents and marks the second one fallen, then hands off to
 * Restage to choose the stage and push the form. The checks cover where survivors and the fallen
 * member are placed, their scale and opening scripts, the camera and screen layout, and a save
 * round trip. Each form is closed before the next stage is pushed.
 */
using System.Linq;
using data;
using form;
using game;
using java.io;
using java.util;
using kairo.unity.graphics;
using kairo.unity.ui;
using main;
using Xunit;

namespace Game.Tests
{
    public class StageTests
    {
        // num residents made from staff members, the second (of two or more) fallen; returns the initialised stage form.
        private static StageForm StartStage(bool kyodaika, int num = 3)
        {
            // Booting comes before the resident list is replaced, so the form pushed in Restage
            // sees only the residents built here.
            TestSetup.Boot();
            AppData apdat = AppData.GetInstance();
            apdat.battleResidents_ = new Vector<StageHuman>();
            for (int i = 0; i < num; i++) {
                apdat.battleResidents_.AddElement(new StageHuman(new Human(i)));
            }
            if (num > 1) {
                // A zero hp_ marks the member as fallen; with num 1 there is no second member, so
                // every resident survives.
                apdat.battleResidents_.ElementAt(1).hp_ = 0;
            }
            return Restage(kyodaika);
        }

        // The next stage for the same residents.
        private static StageForm Restage(bool kyodaika)
        {
            AppData apdat = AppData.GetInstance();
            // Null entries are skipped, and the first stage whose giant flag equals kyodaika is
            // taken; First throws if no such stage exists.
            apdat.currentStage_ = apdat.stageData_.First(s => s != null && s.Check(StageData.FLAG_KYODAIKA) == kyodaika);
            var form = new StageForm();
            // The tests read positions right after Push, so placement must already be done once
            // the form has been pushed.
            FormManager.GetInstance().Push(form);
            return form;
        }

        // For one to five residents, every survivor stands on the screen left of the side bar and above the bottom bar.
        private static void AssertSurvivorsOnScreen(bool kyodaika)
        {
            for (int num = 1; num <= 5; num++) {
                StageForm form = StartStage(kyodaika, num);
                // Indexes 0 to num-1 are mapped through ElementAt and only members with positive
                // HP are kept; with num 3 this checks members 0 and 2.
                foreach (StageHuman sh in Enumerable.Range(0, num).Select(AppData.GetInstance().battleResidents_.ElementAt).Where(h => h.GetHp() > 0)) {
                    // InRange is inclusive, so a position relative to the camera must lie from 0
                    // to one pixel short of the side bar.
                    Assert.InRange(sh.x_ - form.camX_, 0, form.GetSideBarLeft() - 1);
                    Assert.InRange(sh.y_ - form.camY_, 0, form.GetBottomBarTop() - 1);
                }
                // Closing here lets the next loop pass push a fresh form onto the stack.
                form.Close();
            }
        }

        [Fact]
        public void InitPlacesSurvivorsInTheirSlotsAndLeavesTheFallen()
        {
            AssertSurvivorsOnScreen(false);
            StageForm form = StartStage(false);
            AppData apdat = AppData.GetInstance();
            Assert.False(apdat.stageMap_.kyodaika_);
            // battleHumans_ holds all three members, the fallen one included.
            Assert.Equal(3, apdat.battleHumans_.Size());

            StageHuman fallen = apdat.battleResidents_.ElementAt(1);
            // The fallen member gets state 6 at the origin with an empty script, so it takes no
            // part in the opening moves.
            Assert.Equal(6, fallen.state_);
            Assert.Equal(0f, fallen.x_);
            Assert.Equal(0f, fallen.y_);
            Assert.Equal(0, fallen.script_.Size());

            foreach (int i in new[] { 0, 2 }) {
                StageHuman sh = apdat.battleResidents_.ElementAt(i);
                Assert.Equal(100, sh.GetScale());
                // Each survivor opens with three commands: state 2, a wait of 20 with 0, then
                // state 2 again.
                Assert.Equal(3, sh.script_.Size());
                Assert.Equal(new[] { StageHuman.CMD_STATE, 2 }, (int[])sh.script_.ElementAt(0));
                Assert.Equal(new[] { StageHuman.CMD_WAIT, 20, 0 }, (int[])sh.script_.ElementAt(1));
                Assert.Equal(new[] { StageHuman.CMD_STATE, 2 }, (int[])sh.script_.ElementAt(2));
                Assert.NotEqual(0, sh.flag_ & 1024);
            }
            StageHuman first = apdat.battleResidents_.ElementAt(0);
            StageHuman third = apdat.battleResidents_.ElementAt(2);
            // Survivors take separate slots rather than sharing one position.
            Assert.NotEqual((first.x_, first.y_), (third.x_, third.y_));

            Assert.Equal(StageForm.STATE_FEED_IN, form.state_);
            Assert.Equal(form.GetCameraLeft(), form.camX_);
            form.GameScreenLayout(out int w, out int h, out Image.Format _, out Image.Filter _);
            // The game screen layout is 401 by 401 pixels.
            Assert.Equal((401, 401), (w, h));
            form.Close();
        }

        [Fact]
        public void GiantStagePlacesSurvivorsInsideTheBarsAtHalfScale()
        {
            AssertSurvivorsOnScreen(true);
            StageForm form = StartStage(true);
            AppData apdat = AppData.GetInstance();
            Assert.True(apdat.stageMap_.kyodaika_);
            Assert.Equal(6, apdat.battleResidents_.ElementAt(1).state_);
            foreach (int i in new[] { 0, 2 }) {
                StageHuman sh = apdat.battleResidents_.ElementAt(i);
                // On a giant stage, survivors are drawn at a scale of 50 through overwriteScale_.
                Assert.Equal(50, sh.overwriteScale_);
            }

            // What the save keeps of the map and a member comes back through Deserialize.
            var os = new ByteArrayOutputStream();
            // The map and then a member are written to one stream, and they must be read back in
            // that same order.
            apdat.stageMap_.Serialize(os);
            apdat.battleResidents_.ElementAt(2).Serialize(os);
            var stream = new ByteArrayInputStream(os.ToByteArray());
            var map = new StageMap(null);
            map.Deserialize(stream);
            var back = new StageHuman(null);
            back.Deserialize(stream);
            // Assert.Same shows that the map restores its stage as the very object held in
            // currentStage_, not as a new one.
            Assert.Same(apdat.currentStage_, map.stage_);
            Assert.True(map.kyodaika_);
            StageHuman saved = apdat.battleResidents_.ElementAt(2);
            Assert.Equal((saved.id_, saved.hp_, saved.x_, saved.y_, 50), (back.id_, back.hp_, back.x_, back.y_, back.overwriteScale_));
            form.Close();

            // A normal stage after the giant one draws the same members at their own scale.
            Restage(false).Close();
            Assert.Equal(0, saved.overwriteScale_);
        }
    }
}
