/*
 * Gives V2 and V4 the integer values 2 and 4, and Unknown the value -1.
 */
namespace s3browser_win32 {
    public enum Sig {
        V2 = 2, V4 = 4,
        Unknown = -1
    }
}
