// Stand-in for kairo.unity.ui.Graphics, the renderer: drawing is dropped, drawn strings are kept as "X,Y: text".
namespace kairo.unity.ui {
using System.Collections.Generic;

public class Graphics {
    public List<string> texts_ = new List<string>();

    public static int GetColorOfRGB(int r, int g, int b) { return unchecked((int)0xFF000000) | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }

    public void SetColor(int color) { }
    public void FillRect(int x, int y, int w, int h) { }
    public void ClipRect(int x, int y, int w, int h, bool flag) { }
    public void PopClip() { }
    public void SetRenderMode(int mode, int a, int b) { }
    public void SetOrigin(int x, int y) { }
    public void DrawString(string text, int x, int y) { texts_.Add(x + "," + y + ": " + text); }
    public void DrawString(string text, int x, int y, int anchor) { DrawString(text, x, y); }
    public void DrawStringBold(string text, int x, int y, int outlineColor, int anchor) { DrawString(text, x, y); }
}

}
