/*
 * Holds the single app-wide instance, which owns the boot and game forms, plus shared helpers for
 * soft keys, sprite tiling, gradients, BGM and number text. GetInstance creates the instance on
 * its first call and builds both forms then, and Program hands the boot form to the host. The
 * screen size used for drawing comes from the boot form, and the static helpers need no instance.
 */
namespace main {
using System;
using System.Globalization;
using kairo.unity.form;
using kairo.unity.graph;
using kairo.unity.io;
using kairo.unity.sound;
using kairo.unity.ui;

public partial class AppData {
    public static int COLOR_BLACK = Graphics.GetColorOfRGB(0, 0, 0);
    public static int COLOR_WHITE = Graphics.GetColorOfRGB(255, 255, 255);

    // ソフトキーラベルのテキスト。
    public static string[] softLabels_ = {
        null, null, "終了", null, null, null, null, null, null, null, null, "サイト"
    };

    private static AppData instance_;

    public FormBase frmBoot_;
    public form.GameForm frmGame_;
    public ResourceManager resCom_;

    private AppData() {
        frmBoot_ = new form.BootForm();
        frmGame_ = new form.GameForm();
    }

    public static AppData GetInstance() {
        if(instance_ == null) {
            instance_ = new AppData();
        }
        return instance_;
    }

    // softLabels_[id] を表示しているソフトキーが押されたフレームだけ true。
    public bool IsPushSoftLabel(int id) {
        Canvas canvas = Canvas.GetInstance();
        string label = softLabels_[id];
        // A null entry in softLabels_ also counts as a match when the pressed soft key has no
        // label, because == compares string values and treats two nulls as equal.
        return (canvas.CheckKeyPulse(Canvas.KEY_SOFT1) && canvas.GetSoftLabelL() == label)
            || (canvas.CheckKeyPulse(Canvas.KEY_SOFT2) && canvas.GetSoftLabelR() == label);
    }

    public void DrawSoftMenu(Graphics g, string left, string right) {
        // The boot form's size is used whichever form is drawing, so with a height of 240 both
        // labels sit at y 226.
        int w = frmBoot_.GetGameWidth();
        int y = frmBoot_.GetGameHeight() - 14;
        g.SetColor(COLOR_WHITE);
        if(left != null) {
            g.DrawString(left, 2, y);
        }
        if(right != null) {
            g.DrawString(right, w - 2, y, 4);
        }
    }

    public void PlayBgm(int id) {
        SoundPlayer.GetInstance().PlayBgm(id);
    }

    public void DrawSebScale2(Graphics g, int x, int y, Seb seb, int frame, int scale, object a, object b) {
        seb.DrawFrame(g, x, y, seb.GetManager().img, frame, -1);
    }

    // フレームを w x h の範囲に敷き詰める。
    public void DrawSebRepeat(Graphics g, int x, int y, Seb seb, int frame, int w, int h) {
        int[] sp = seb.GetSprite(frame, 0);
        // Entries 4 and 5 of the sprite array set the step between tiles, and Math.Max keeps a
        // zero entry from looping forever.
        int sw = Math.Max(1, sp[4]);
        int sh = Math.Max(1, sp[5]);
        g.ClipRect(x, y, w, h, true);
        // Tiles start at each multiple of the step below w and h. With w 100 and a step of 30 they
        // start at 0, 30, 60 and 90, so the last tile runs past w into the clip set above.
        for(int yy = 0; yy < h; yy += sh) {
            for(int xx = 0; xx < w; xx += sw) {
                seb.DrawFrame(g, x + xx, y + yy, seb.GetManager().img, frame, -1);
            }
        }
        g.PopClip();
    }

    // 上から下へ colorFrom から colorTo へ1ラインずつ塗る。
    public static void DrawGradation(Graphics g, int x, int y, int w, int h, int colorFrom, int colorTo) {
        for(int i = 0; i < h; i++) {
            g.SetColor(Graphics.GetColorOfRGB(
                Mix(colorFrom >> 16, colorTo >> 16, i, h),
                Mix(colorFrom >> 8, colorTo >> 8, i, h),
                Mix(colorFrom, colorTo, i, h)));
            g.FillRect(x, y + i, w, 1);
        }
    }

    private static int Mix(int from, int to, int i, int n) {
        from &= 0xFF;
        to &= 0xFF;
        // Mix is only reached with 0 <= i < h, so n is never zero and the last line stops one step
        // short of colorTo. Blending 0 to 255 over h 4 gives 0, 63, 127 and 191.
        return from + (to - from) * i / n;
    }

    public static string CommaSeparate(long value) {
        // The invariant culture fixes the group separator as a comma: 1234567 gives "1,234,567", 0
        // gives "0" and -1234 gives "-1,234".
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    public bool RefreshServerInfo() {
        return Http.Get("serverinfo") != null;
    }
}

}
