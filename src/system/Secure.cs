/*
 * Wrappers that keep an int, long or string passed to the constructor and return it unchanged from
 * Get, with no way to change it afterwards. SecureProperty holds an array of SecureString slots,
 * and each slot starts as a wrapper around an empty string, so a fresh slot is never null.
 */
namespace system {

public class SecureInt {
    private int value_;

    public SecureInt(int value) {
        value_ = value;
    }

    public int Get() {
        return value_;
    }
}

public class SecureLong {
    private long value_;

    public SecureLong(long value) {
        value_ = value;
    }

    public long Get() {
        return value_;
    }
}

public class SecureString {
    private string value_;

    public SecureString(string value) {
        value_ = value;
    }

    public string Get() {
        return value_;
    }
}

public class SecureProperty {
    public SecureString[] strs;

    public SecureProperty(int strCount) {
        strs = new SecureString[strCount];
        // A strCount of zero gives an empty array, and a negative one makes the allocation above
        // throw.
        for (int i = 0; i < strCount; i++) {
            strs[i] = new SecureString("");
        }
    }
}

}
