// Stand-in for kairo.unity.graph's ResourceManager and Seb: the art is absent, so every pack is blank 8x8 sprites.
namespace kairo.unity.graph {
using kairo.unity.graphics;
using kairo.unity.ui;

public class ResourceManager {
    public Seb[] seb;
    public Image[] img;

    public ResourceManager(string img, string seb, object a, object b, object c, object d, object e) { }

    // Any bytes, or none, give 16 blank Sebs over one blank image.
    public void Load(byte[] data, int flag) {
        seb = new Seb[16];
        for (int i = 0; i < seb.Length; i++) {
            seb[i] = new Seb(this);
        }
        img = new[] { new Image(8, 8) };
    }

    public void Dispose() { }
}

public class Seb {
    private readonly ResourceManager manager_;

    public Seb(ResourceManager manager) { manager_ = manager; }

    public void DrawFrame(Graphics g, int x, int y, Image[] img, int frame, int flag) { }
    public int[] GetBoundingRect() { return new[] { 0, 0, 8, 8 }; }
    public int[] GetSprite(int frame, int index) { return new[] { 0, 0, 0, 0, 8, 8 }; }
    public ResourceManager GetManager() { return manager_; }
}

}
