// Stand-in for kairo.unity.io.BririlinService, the platform service whose state goes into the save.
namespace kairo.unity.io {
using java.io;
using kairo.unity.util;

public class BririlinService {
    private static readonly BririlinService instance_ = new BririlinService();
    private readonly int version_ = 1;

    public static BririlinService GetInstance() { return instance_; }

    public byte[] WriteGame() {
        var os = new ByteArrayOutputStream();
        StreamUtil.WriteInt(os, version_);
        return os.ToByteArray();
    }
}

}
