// Stand-in for kairo.unity.graphics' Image and Offscreen: an offscreen buffer is an empty image of the laid-out size.
namespace kairo.unity.graphics {
using kairo.unity.ui;

public class Image {
    public enum Format { FORMAT_ARGB }
    public enum Filter { FILTER_BILINEAR }

    public int width_;
    public int height_;

    public Image(int w, int h) {
        width_ = w;
        height_ = h;
    }

    public Graphics GetGraphics() { return new Graphics(); }
}

public class Offscreen {
    public delegate bool RenderCallback(Graphics g, Offscreen offscreen);
    public delegate void LayoutCallback(out int width, out int height, out Image.Format format, out Image.Filter filterMode);

    public Image image_;

    // Lays out the buffer, then draws the static layer and the screen into it once.
    public static Offscreen CreateOffscreen(RenderCallback render, RenderCallback staticRender, LayoutCallback layout, int flags) {
        int w, h;
        Image.Format format;
        Image.Filter filter;
        layout(out w, out h, out format, out filter);
        var off = new Offscreen { image_ = new Image(w, h) };
        var g = new Graphics();
        staticRender(g, off);
        render(g, off);
        return off;
    }
}

}
