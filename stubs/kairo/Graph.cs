// Replacement for kairo.unity.graph.Graph.Easing: linear (type 0) or quadratic ease-out from start to end over max steps.
namespace kairo.unity.graph {

public class Graph {
    public static int Easing(int start, int end, int max, int now, int type) { return (int)Easing((long)start, end, max, now, type); }

    public static long Easing(long start, long end, int max, int now, int type) {
        if (now >= max) {
            return end;
        }
        if (now <= 0) {
            return start;
        }
        if (type == 0) {
            return start + (end - start) * now / max;
        }
        long rest = max - now;
        return start + (end - start) * ((long)max * max - rest * rest) / ((long)max * max);
    }
}

}
