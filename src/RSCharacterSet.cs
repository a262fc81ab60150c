/// <summary>
/// Holds a set of characters as a plain string and tests membership by a linear scan with exact
/// char comparison, so case matters and lookup cost grows with the set's length. The static
/// factories build a new set on each call: space and tab; those plus newline and carriage return;
/// ASCII letters; or ASCII letters with digits. RSScanner uses these sets to skip and collect runs.
/// </summary>
public class RSCharacterSet {
    public RSCharacterSet(string s) {
        _characters = s;
    }

    public static RSCharacterSet whitespaceAndNewlineCharacterSet() {
        return new RSCharacterSet(_whitespaceAndNewlineCharacters);
    }
    public static RSCharacterSet whitespaceCharacterSet() {
        return new RSCharacterSet(_whitespaceCharacters);
    } 
    public static RSCharacterSet alphanumericCharacterSet() {
        return new RSCharacterSet(_alphanumericCharacters);
    } 
    public static RSCharacterSet alphabeticCharacterSet() {
        return new RSCharacterSet(_alphabeticCharacters);
    } 
    public bool characterIsMember(char c) {
        uint i;
        for (i = 0; i < _characters.Length; i++) {
            if (_characters[(int)i] == c) {
                return true;
            }
        }
        return false;
    }

    static string _whitespaceAndNewlineCharacters = " \t\n\r";
    static string _whitespaceCharacters = " \t";
    static string _alphanumericCharacters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    static string _alphabeticCharacters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private string _characters;
}
