// Replacement for kairo.unity.util's StringUtil, StringEx and Language (the game ships in one language).
namespace kairo.unity.util {

public class StringUtil {
    public static string[] Split(string src, string delimiter) { return src.Split(delimiter); }

    // values is tab-separated; its n-th field replaces "<n>".
    public static string Replace(string src, string values) {
        string[] v = values.Split('\t');
        for (int i = 0; i < v.Length; i++) {
            src = src.Replace("<" + i + ">", v[i]);
        }
        return src;
    }

    public static string FormatString(string src, int width, char pad) { return src.PadLeft(width, pad); }
}

public class StringEx {
    public static int Length(string s) { return s == null ? 0 : s.Length; }
}

public class Language {
    public static string LT(string text) { return text; }

    public static string LT(string text, string arg) {
        if (string.IsNullOrEmpty(arg)) {
            return text;
        }
        return text.Contains("<0>") ? text.Replace("<0>", arg) : text + " " + arg;
    }

    public static string TranslateText(string text, bool flag) { return text; }
}

}
