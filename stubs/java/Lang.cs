// Replacement for java.lang's number parsing, String.valueOf, Runtime memory figures and System time.
namespace java.lang {
using System;
using System.Globalization;

public class JInteger {
    public static int ParseInt(string s) { return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }
}

public class JLong {
    public static long ParseLong(string s) { return long.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }
}

public class JString {
    public static string ValueOf(int i) { return i.ToString(CultureInfo.InvariantCulture); }
}

public class JRuntime {
    private static readonly JRuntime instance_ = new JRuntime();

    public static JRuntime GetRuntime() { return instance_; }
    // The heap the GC may grow to, and what of it is not in use.
    public long TotalMemory() { return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes; }
    public long FreeMemory() { return TotalMemory() - GC.GetTotalMemory(false); }
}

public class JSystem {
    public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
}

public interface JRunnable {
    void Run();
}

}
