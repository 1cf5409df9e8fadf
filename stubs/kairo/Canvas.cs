// Replacement for kairo.unity.ui.Canvas's key state (pulse, hold, repeat) and soft key labels.
namespace kairo.unity.ui {
using System.Numerics;

public class Canvas {
    public const int KEY_POUND = 2048;
    public const int KEY_UP = 131072;
    public const int KEY_DOWN = 524288;
    public const int KEY_SELECT = 1048576;
    public const int KEY_SOFT1 = 2097152;
    public const int KEY_SOFT2 = 4194304;

    private static readonly Canvas instance_ = new Canvas();
    private int keys_;
    private int prev_;
    private int decided_;
    private readonly int[] held_ = new int[32];
    private string softL_;
    private string softR_;

    public static Canvas GetInstance() { return instance_; }

    public static void OpenBrowser(string url) { Host.Record("browser: " + url); }

    // The keys down in this frame (the host calls it once a frame).
    public void SetKeys(int bits) {
        prev_ = keys_;
        keys_ = bits;
        decided_ &= bits;
        for (int i = 0; i < 32; i++) {
            held_[i] = (bits >> i & 1) != 0 ? held_[i] + 1 : 0;
        }
    }

    // Keys down now give no pulse or repeat until they are released.
    public void DecideKeyState() { decided_ |= keys_; }

    public bool CheckKeyState(int key) { return (keys_ & key) != 0; }

    public bool CheckKeyPulse(int key) { return (keys_ & ~prev_ & ~decided_ & key) != 0; }

    public bool CheckKeyRepeat(int key) {
        if (CheckKeyPulse(key)) {
            return true;
        }
        int n = held_[BitOperations.TrailingZeroCount(key)];
        return (decided_ & key) == 0 && n > 10 && (n - 10) % 4 == 0;
    }

    public void SetSoftLabel(string left, string right) {
        softL_ = left;
        softR_ = right;
    }

    public string GetSoftLabelL() { return softL_; }
    public string GetSoftLabelR() { return softR_; }
    public void UpdateSoftLabel() { }
}

}
