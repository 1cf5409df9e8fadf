namespace form {
    public partial class GameForm : MyFormBase{

        // カーソルの設定 ゲーム画面基準
        public void SetCursor(int x, int y) {
            // 限界を考慮して座標を整理
            int rightEdge = apdat_.scene_.viewX_ + apdat_.scene_.viewW_;
            // Both edges are the far sides of the view area; the cursor may go no further than six
            // units short of them, e.g. viewX 0 and viewW 320 allow cursor X from 0 to 314.
            int bottomEdge = apdat_.scene_.viewY_ + apdat_.scene_.viewH_;

            // カーソルの絶対座標をビュー領域内に保つ
            apdat_.save_.ints[ (int)main.SAVE_INT.CURSOR_X ] = main.AppData.Clamp(
                x,
                apdat_.scene_.viewX_,
                rightEdge - 6
            );
            // The clamped cursor values are written into the save integers, so the camera below is
            // computed from them rather than from the raw x and y.
            apdat_.save_.ints[ (int)main.SAVE_INT.CURSOR_Y ] = main.AppData.Clamp(
                y,
                apdat_.scene_.viewY_,
                bottomEdge - 6
            );

            // カメラの座標を作成
            camX_ = main.AppData.Clamp(
                apdat_.save_.ints[ (int)main.SAVE_INT.CURSOR_X ] - VIEW_W / 2,           // X座標をカメラ座標に
                apdat_.scene_.viewX_,         // 左は ビューの左側を超えない
                rightEdge - VIEW_W      // 右は ビューの右側を超えない
            );
            camY_ = main.AppData.Clamp(
                apdat_.save_.ints[ (int)main.SAVE_INT.CURSOR_Y ] - VIEW_H / 2,           // Y座標をカメラ座標に
                apdat_.scene_.viewY_,         // 上は ビューの上側を超えない
                bottomEdge - VIEW_H      // 下は ビューの下側を超えない
            );

            // The camera centres on the cursor using the game width, e.g. cursor X 500 and width
            // 320 give 340, kept between viewX and rightEdge minus 320.
            camX_ = main.AppData.Clamp( apdat_.save_.ints[ (int)main.SAVE_INT.CURSOR_X ] - GetGameWidth() / 2, apdat_.scene_.viewX_, rightEdge - GetGameWidth() );
            camY_ = main.AppData.ClampMin( apdat_.save_.ints[ (int)main.SAVE_INT.CURSOR_Y ] - GetGameHeight() / 2, apdat_.scene_.viewY_ );
            // The upper bound is applied after the lower one, so it takes effect last.
            camY_ = main.AppData.ClampMax( camY_, bottomEdge - GetGameHeight() );

        }
    }
}
