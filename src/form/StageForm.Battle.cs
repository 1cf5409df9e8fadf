/*
 * ChangeState swaps the soft key labels and remembers the previous state. The layout helpers give
 * the side bar and bottom bar edges. When a robot is equipped, InitRobot places an extra fighter
 * at the view centre. RenderGameScreen draws each living battle human as a coloured square, and
 * the robot last.
 */
using kairo.unity.graphics;
using kairo.unity.ui;
using main;
using game;

namespace form
{
    public partial class StageForm
    {
        private const int HUMAN_SIZE = 16;

        public StageHuman robot_;

        public void ChangeState(int state)
        {
            // softLabels_ has one entry per state; a null entry keeps the current labels,
            // otherwise its two values index AppData.softLabels_.
            int[] labels = softLabels_[state];
            if (labels != null) {
                SetSoftLabel(AppData.softLabels_[labels[0]], AppData.softLabels_[labels[1]], null, null);
            }
            oldState_ = state_;
            state_ = state;
        }

        public int GetSideBarLeft()
        {
            return GetGameWidth() - SIDEBAR_W;
        }

        public int GetBottomBarTop()
        {
            return VIEW_Y + VIEW_H;
        }

        public int GetCameraLeft()
        {
            // With the camera here, a stage x of 0 is drawn at the middle of the view.
            return -VIEW_W / 2;
        }

        public void InitRobot()
        {
            robot_ = null;
            if (apdat_.robotEquip_ == null) {
                return;
            }
            robot_ = new StageHuman(null);
            robot_.InitBattle();
            robot_.hp_ = StageHuman.START_HP;
            robot_.x_ = VIEW_W / 2;
            robot_.y_ = VIEW_H / 2;
        }

        public void InitOffscreen()
        {
            int w, h;
            Image.Format format;
            Image.Filter filter;
            GameScreenLayout(out w, out h, out format, out filter);
            imgGameOffScreen_ = new Image(w, h);
            graGameOffScreen_ = imgGameOffScreen_.GetGraphics();
        }

        public bool RenderGameScreen(Graphics g, Offscreen offscreen)
        {
            for (int i = 0; i < apdat_.battleHumans_.Size(); i++) {
                // Colours cycle through COLOR rows 0 to 4 by index, so the sixth human reuses row
                // 0; row 5 is used only by the robot.
                DrawStageHuman(g, apdat_.battleHumans_.ElementAt(i), COLOR[i % 5][0]);
            }
            if (robot_ != null) {
                DrawStageHuman(g, robot_, COLOR[5][0]);
            }
            return true;
        }

        private void DrawStageHuman(Graphics g, StageHuman sh, int color)
        {
            // Humans at 0 hp or below are skipped.
            if (sh.GetHp() <= 0) {
                return;
            }
            // The side is HUMAN_SIZE scaled by a percentage, and overwriteScale_ wins when it is
            // non-zero: a scale of 150 gives 16*150/100 = 24 pixels.
            int size = HUMAN_SIZE * (sh.overwriteScale_ != 0 ? sh.overwriteScale_ : sh.GetScale()) / 100;
            g.SetColor(color);
            // The square is centred on x_ and its bottom edge sits on y_.
            g.FillRect((int)sh.x_ - camX_ - size / 2, (int)sh.y_ - camY_ - size, size, size);
        }
    }
}
