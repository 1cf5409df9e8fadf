// Replacement for kairo.unity.util's BitUtil, JTool (array maker) and Log (to standard error).
namespace kairo.unity.util {
using System;

public class BitUtil {
    public static int On(int value, int bits) { return value | bits; }
    public static int Off(int value, int bits) { return value & ~bits; }
}

public class JTool {
    // T is a jagged array type (e.g. EquipData[][]), one dimension per entry of dimensions.
    public static T MakeArray<T>(int[] dimensions) { return (T)(object)Make(typeof(T), dimensions, 0); }

    private static Array Make(Type type, int[] dimensions, int depth) {
        Type element = type.GetElementType();
        Array a = Array.CreateInstance(element, dimensions[depth]);
        if (depth + 1 < dimensions.Length) {
            for (int i = 0; i < a.Length; i++) {
                a.SetValue(Make(element, dimensions, depth + 1), i);
            }
        }
        return a;
    }
}

public class Log {
    public static void Info(string message) { Console.Error.WriteLine(message); }
    public static void Info(Exception e) { Console.Error.WriteLine(e); }
    public static void Info(string message, object arg) { Console.Error.WriteLine(message); }
}

}
