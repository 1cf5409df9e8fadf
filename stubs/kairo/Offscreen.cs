// Stand-in for kairo.unity.graphics' Image and Offscreen: images hold no pixels; an offscreen is laid out, then drawn into once.
namespace kairo.unity.graphics {
using kairo.unity.ui;

public class Image {
    public enum Format { FORMAT_ARGB }
    public enum Filter { FILTER_BILINEAR }

    public Image(int w, int h) {
    }

    public Graphics GetGraphics() { return new Graphics(); }
}

public class Offscreen {
    public delegate bool RenderCallback(Graphics g, Offscreen offscreen);
    public delegate void LayoutCallback(out int width, out int height, out Image.Format format, out Image.Filter filterMode);

    // Lays out the buffer, then draws the static layer and the screen into it once.
    public static Offscreen CreateOffscreen(RenderCallback render, RenderCallback staticRender, LayoutCallback layout, int flags) {
        int w, h;
        Image.Format format;
        Image.Filter filter;
        layout(out w, out h, out format, out filter);
        var off = new Offscreen();
        var g = new Graphics();
        staticRender(g, off);
        render(g, off);
        return off;
    }
}

}
