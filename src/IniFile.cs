namespace Ini {
    // Form1 declares a field of this type and calls nothing on it.
    public class IniFile {
    }
}
