/*
 * Holds the view size, the camera offsets and a cached AppData reference. Init caches the
 * singleton, then restores the cursor from the saved CURSOR_X and CURSOR_Y ints.
 */
using main;

namespace form {
    public partial class GameForm {
        public static int VIEW_W = 240;
        public static int VIEW_H = 240;

        public AppData apdat_;
        public int camX_;
        public int camY_;

        public GameForm() : base(2) {
        }

        public override bool Init() {
            base.Init();
            apdat_ = AppData.GetInstance();
            SetCursor(apdat_.save_.ints[(int)SAVE_INT.CURSOR_X], apdat_.save_.ints[(int)SAVE_INT.CURSOR_Y]);
            return true;
        }
    }
}
