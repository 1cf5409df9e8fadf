/*
 * Starts the app by handing the singleton's boot form to the host loop.
 */
namespace main {

public static class Program {
    public static void Main(string[] args) {
        AppData apdat = AppData.GetInstance();
        kairo.unity.Host.Run(apdat.frmBoot_);
    }
}

}
