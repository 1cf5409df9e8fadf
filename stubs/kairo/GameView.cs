// Stand-in for kairo.unity.surface.GameView (the game's screen and its touches) and the touch events it hands out.
namespace kairo.unity.surface {
using System;
using kairo.unity.ui;

public class GameView {
    private static int firstTouch_ = -1;
    private readonly int width_ = Size("GAME_WIDTH");
    private readonly int height_ = Size("GAME_HEIGHT");

    public static void AddTouch(Graphics g, int id, int x, int y, int w, int h) { }
    public static void AddTouch(int id) { }

    public int GetGameWidth() { return width_; }
    public int GetGameHeight() { return height_; }

    // True when id is the id of the last touch that began (type 0).
    public bool CheckFirstTouch(int id) { return id == firstTouch_; }

    internal static void NoteTouch(int id, int type) {
        if (type == 0) {
            firstTouch_ = id;
        }
    }

    private static int Size(string name) {
        int v;
        return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : 240;
    }
}

}

namespace kairo.unity.surface.view {

public class TouchEvent {
    public TouchComponent component;
    public int type;
}

public class TouchComponent {
    public int id;
    public int value;
}

}
