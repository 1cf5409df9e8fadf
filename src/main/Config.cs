/*
 * Global switches and the site address, held as public static fields that any code may read or
 * reassign.
 */
namespace kairo.common.cfg {

public class Config {
    public static bool PRINT = true;
    public static bool DEBUG = false;
    public static bool SHOW_DEBUG = false;
    public static bool DEBUG_CMD_DEV = false;
    public static bool PTW = false;
    public static bool TRIAL_VERSION = true;
    public static string URL_SITE = "http://localhost/";
}

}
