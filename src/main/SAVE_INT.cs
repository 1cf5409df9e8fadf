/*
 * Enum with two members, given the explicit values 40 and 41.
 */
namespace main {

public enum SAVE_INT {
    CURSOR_X = 40,
    CURSOR_Y = 41,
}

}
