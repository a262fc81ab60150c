/*
 * Moves a single cursor, _scanLocation, through one string. Most scan methods first skip a run
 * from the skip set, which is whitespace and newlines by default. They then measure the next item,
 * move the cursor past it only when it is found, and return true or false. Numbers are measured by
 * small state machines before .NET parsing sees them. Unit words scale lengths to metres and
 * angles to degrees. Braced strings nest and honour backslash escapes, and a statement runs to a
 * line end outside braces. Because every call shares the cursor, the order of calls decides what
 * each one reads.
 */
using System;

public class RSScanner {
    public RSScanner(string s) {
        // The skip set is installed before the source so that every scan has one. scanToken and
        // scanDoubleWithUnitsIntoString use their own sets instead.
        setCharactersToBeSkipped(RSCharacterSet.whitespaceAndNewlineCharacterSet());
        setSource(s);
    }
    public void setSource(string newString) {
        _string = newString;
        // Loading new text always rewinds the cursor to 0.
        setScanLocation(0);
    }
    public string source() {
        return _string;
    }
    public void setScanLocation(uint newScanLocation) {
        // No bounds check is made. Scans treat a position at or past the end as end of text, but
        // remainderString throws ArgumentOutOfRangeException beyond the length.
        _scanLocation = newScanLocation;
    }
    public uint scanLocation() {
        return _scanLocation;
    }
    public void setCharactersToBeSkipped(RSCharacterSet newSet) {
        _charactersToBeSkipped = newSet;
    }
    public RSCharacterSet charactersToBeSkipped() {
        return _charactersToBeSkipped;
    }

    public bool scanInt(ref int result) {
        uint n;
        // Leading skip characters stay consumed even when no integer follows. On "45.32" this
        // reads 45 and leaves ".32". An integer too large for int fails TryParse, which returns
        // false and sets result to 0.
        scanCharactersFromSet(_charactersToBeSkipped);
        n = charactersInInt();
        if (n > 0 && int.TryParse(_string.Substring((int)_scanLocation, (int)n), out result)) {
            _scanLocation += n;
            return (true);
        }
        return (false);
    }

    // Improper result may be returned in cases of overflow,
    // e.g. 3.1e-6579626
    public bool scanDouble(ref double result) {
        uint n;
        scanCharactersFromSet(_charactersToBeSkipped);
        n = charactersInDouble();
        if (n > 0) {
            result = 0.0;
            try {
                // Fortran-style d or D exponents are rewritten for double.Parse, so "1.5d3" gives
                // 1500. The measured span holds only number characters, so the only d that can
                // appear is the exponent marker.
                result = double.Parse(_string.Substring((int)_scanLocation, (int)n).Replace('d', 'e').Replace('D', 'E'),
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch {}
            // If double.Parse throws, result stays 0.0, yet the characters are still consumed and
            // true is returned.
            _scanLocation += n;
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// Consumes the longest leading run of members. An empty run returns false and leaves the
    /// cursor where it was.
    /// </summary>
    public bool scanCharactersFromSet(RSCharacterSet scanSet) {
        uint n, i, count = 0;
        for (i = _scanLocation, n = (uint)_string.Length; i < n; i++) {
            if (!scanSet.characterIsMember(_string[(int)i])) {
                break;
            }
            count++;
        }
        if (count > 0) {
            _scanLocation += count;
            return (true);
        }
        return (false);
    }

    public bool scanCharactersFromSet(RSCharacterSet scanSet, out string result) {
        uint n, i, count = 0;
        for (i = _scanLocation, n = (uint)_string.Length; i < n; i++) {
            if (!scanSet.characterIsMember(_string[(int)i])) {
                break;
            }
            count++;
        }
        // result stays null when the run is empty.
        result = null;
        if (count > 0) {
            result = _string.Substring((int)_scanLocation, (int)count);
            _scanLocation += count;
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// The complement of scanCharactersFromSet: stops at the first member, or at the end of text if
    /// there is none.
    /// </summary>
    public bool scanUpToCharactersFromSet(RSCharacterSet scanSet) {
        uint n, i, count = 0;
        for (i = _scanLocation, n = (uint)_string.Length; i < n; i++) {
            if (scanSet.characterIsMember(_string[(int)i])) {
                break;
            }
            count++;
        }
        if (count > 0) {
            _scanLocation += count;
            return (true);
        }
        return (false);
    }

    public bool scanUpToCharactersFromSet(RSCharacterSet scanSet, out string result) {
        uint n, i, count = 0;
        for (i = _scanLocation, n = (uint)_string.Length; i < n; i++) {
            if (scanSet.characterIsMember(_string[(int)i])) {
                break;
            }
            count++;
        }
        result = null;
        if (count > 0) {
            result = _string.Substring((int)_scanLocation, (int)count);
            _scanLocation += count;
            return (true);
        }
        return (false);
    }

    static bool isDigit(char c) {
        switch (c) {
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                return (true);
            default:
                return (false);
        }
    }

    static bool isE(char c) {
        // d and D count as exponent markers, to match the replacement in scanDouble.
        return (c == 'e' || c == 'E' || c == 'd' || c == 'D');
    }

    /// <summary>
    /// Returns how many characters from the cursor form a number without moving the cursor. States:
    /// 0 is the start, 1 follows a sign, 2 is in integer digits, 3 follows a leading point, 4 is in
    /// fraction digits, 5 follows an exponent marker, 6 follows an exponent sign and 7 is in
    /// exponent digits. For example, "1.34e-32.123" returns 8 and leaves ".123".
    /// </summary>
    public uint charactersInDouble() {
        uint i, n, count, mantissa = 0;
        char ch;
        int state;

        i = _scanLocation;
        n = (uint)_string.Length;
        count = 0;
        state = 0;
        do {
            if (i < n) {
                ch = _string[(int)i];
            }
            else {
                // Past the end a '\0' sentinel is used. It matches no transition, so every state
                // ends the loop at the end of text.
                ch = '\0';
            }
            switch (state) {
                case 0:
                    if (ch == '+' || ch == '-') {
                        state = 1;
                    }
                    else if (ch == '.') {
                        state = 3;
                    }
                    else if (isDigit(ch)) {
                        state = 2;
                    }
                    else {
                        // Here, and in state 1 and state 3, a lone sign, a lone point or a
                        // non-numeric start gives 0.
                        return (0);
                    }
                    break;
                case 1:
                    if (ch == '.') {
                        state = 3;
                    }
                    else if (isDigit(ch)) {
                        state = 2;
                    }
                    else {
                        return (0);
                    }
                    break;
                case 2:
                    if (isE(ch)) {
                        state = 5;
                        // The length before the marker is kept so that a marker without exponent
                        // digits is left unconsumed. For example, "45deg" returns 2.
                        mantissa = count;
                    }
                    else if (ch == '.') {
                        state = 4;
                    }
                    else if (isDigit(ch)) {
                        state = 2;
                    }
                    else {
                        return (count);
                    }
                    break;
                case 3:
                    if (isDigit(ch)) {
                        state = 4;
                    }
                    else {
                        return (0);
                    }
                    break;
                case 4:
                    if (isE(ch)) {
                        state = 5;
                        mantissa = count;
                    }
                    else if (isDigit(ch)) {
                        state = 4;
                    }
                    else {
                        return (count);
                    }
                    break;
                case 5:
                    if (ch == '+' || ch == '-') {
                        state = 6;
                    }
                    else if (isDigit(ch)) {
                        state = 7;
                    }
                    else {
                        return (mantissa);	// no exponent: a unit such as d (degrees) follows the number
                    }
                    break;
                case 6:
                    if (isDigit(ch)) {
                        state = 7;
                    }
                    else {
                        // A sign with no digit after it also falls back to the mantissa: "1e+"
                        // returns 1.
                        return (mantissa);
                    }
                    break;
                case 7:
                    if (isDigit(ch)) {
                        state = 7;
                    }
                    else {
                        return (count);
                    }
                    break;
            }
            i++;
            count++;
        } while (true);
    }

    /// <summary>
    /// Accepts an optional sign followed by digits. "-1" returns 2, while "+" alone or any
    /// non-digit start returns 0.
    /// </summary>
    public uint charactersInInt() {
        uint i, n, count;
        char c;
        uint state;
        bool t;

        i = _scanLocation;
        n = (uint)_string.Length;
        count = 0;
        state = 0;
        do {
            if (i < n) {
                c = _string[(int)i];
            }
            else {
                c = '\0';
            }
            t = isDigit(c);
            switch (state) {
                case 0:
                    if (c == '+' || c == '-') {
                        state = 1;
                    }
                    else if (t) {
                        state = 2;
                    }
                    else {
                        return (0);
                    }
                    break;
                case 1:
                    if (t) {
                        state = 2;
                    }
                    else {
                        return (0);
                    }
                    break;
                case 2:
                    if (t) {
                        state = 2;
                    }
                    else {
                        return (count);
                    }
                    break;
            }
            i++;
            count++;
        } while (true);
    }

    /// <summary>
    /// Any nonzero integer is true, so "-1" and "100" both give true. Non-integer text returns
    /// false and leaves result unchanged.
    /// </summary>
    public bool scanBool(ref bool result) {
        int i = 0;
        if (!scanInt(ref i)) {
            return false;
        }
        result = (i != 0);
        return (true);
    }

    public bool scanVector(ref XYZ xyz) {
        // Components are read into a temporary copy, so xyz changes only when all three succeed.
        // The cursor still stays past any component already read.
        XYZ temp = XYZ.Make(0, 0, 0);
        if (!scanDouble(ref temp.x)) {
            return (false);
        }
        if (!scanDouble(ref temp.y)) {
            return (false);
        }
        if (!scanDouble(ref temp.z)) {
            return (false);
        }
        xyz = temp;
        return (true);
    }

    /// <summary>
    /// Returns false only when the next character is not a letter, or when the word is unknown. An
    /// unknown word such as "km" is consumed anyway, and scale stays 1. At end of text it returns
    /// true with scale 1. The whole alphanumeric word must match exactly, so "m2" is unknown.
    /// </summary>
    public bool scanLengthUnitScale(out double scale) {
        string s;
        scale = 1.0;
        scanCharactersFromSet(_charactersToBeSkipped);
        if (_scanLocation < _string.Length) {
            RSCharacterSet rscs = RSCharacterSet.alphabeticCharacterSet();
            if (!rscs.characterIsMember(_string[(int)_scanLocation])) {
                 return(false);
            }
        }
        if (scanCharactersFromSet(RSCharacterSet.alphanumericCharacterSet(), out s)) {
            if (s == "m") {
                scale = 1;
            }
            else if (s == "cm") {
                scale = .01;
            }
            else if (s == "mm") {
                scale = .001;
            }
            else if (s == "in") {
                scale = .0254;
            }
            else if (s == "ft") {
                scale = .3048;
            }
            else {
                return (false);
            }
        }
        return (true);
    }

    /// <summary>
    /// Only the first letter decides: "d", "deg" and "degrees" all give 1, and any word starting
    /// with t gives 360, so "0.25 turn" becomes 90. An unknown word is consumed and returns false
    /// with scale 1.
    /// </summary>
    public bool scanAngleUnitScale(out double scale) {
        string s;
        scanCharactersFromSet(_charactersToBeSkipped);
        scale = 1;
        if (_scanLocation < _string.Length && !RSCharacterSet.alphabeticCharacterSet().characterIsMember(_string[(int)_scanLocation])) {
            return (false);
        }
        if (scanCharactersFromSet(RSCharacterSet.alphanumericCharacterSet(), out s)) {
            switch (s[0]) {
                case 'd':
                    scale = 1;
                    break;
                case 't':
                    scale = 360;
                    break;
                case 'r':
                    scale = 57.2957795;
                    break;
                default:
                    return (false);
            }
        }
        return (true);
    }
    
    public bool scanDoubleL(ref double x) {
        double scale;
        if (!scanDouble(ref x)) {
            return (false);
        }
        scale = 1;
        // A missing or unknown unit leaves x unscaled, but the number was read, so the result is
        // still true. For example, "5 km" gives 5.
        if (scanLengthUnitScale(out scale)) {
            x = x * scale;
        }
        return (true);
    }

    public bool scanVectorL(ref XYZ p) {
        double scale;
        XYZ pt;
        pt.x = pt.y = pt.z = 0;
        if (!scanDouble(ref pt.x)) {
            return (false);
        }
        if (!scanDouble(ref pt.y)) {
            return (false);
        }
        if (!scanDouble(ref pt.z)) {
            // With only two numbers, they are taken as x and z and y is 0. For example, "1 2 mm"
            // gives (0.001, 0, 0.002). A single number fails, after the cursor has moved past it.
            pt.z = pt.y;
            pt.y = 0;
        }
        scale = 1;
        if (scanLengthUnitScale(out scale)) {
            pt.x = pt.x * scale;
            pt.y = pt.y * scale;
            pt.z = pt.z * scale;
        }
        p = pt;
        return (true);
    }

    public bool scanDoubleA(ref double x) {
        double scale;
        if (!scanDouble(ref x)) {
            return (false);
        }
        scale = 1;
        if (scanAngleUnitScale(out scale)) {
            x = x * scale;
        }
        return (true);
    }

    public bool scanLine(out string result) {
        bool answer;
        RSCharacterSet end_of_line_chars = new RSCharacterSet("\r\n");
        // Leading CR and LF are skipped, so blank lines are passed over. After the line text, the
        // whole following run of line breaks is also consumed. Empty remaining text returns false
        // with a null result.
        scanCharactersFromSet(end_of_line_chars);
        answer = scanUpToCharactersFromSet(end_of_line_chars, out result);
        scanCharactersFromSet(end_of_line_chars);
        return (answer);
    }

    public bool scanToken(out string token) {
        // Skips only spaces and tabs, so a token cannot start on the next line. If the cursor
        // rests on a newline, this returns false with a null token.
        scanCharactersFromSet(RSCharacterSet.whitespaceCharacterSet());
        return (scanUpToCharactersFromSet(RSCharacterSet.whitespaceAndNewlineCharacterSet(), out token));
    }

    public bool scanDoubleWithUnitsIntoString(out string result) {
        double v = 0;
        result = null;
        uint l0;
        uint l1;
        scanCharactersFromSet(RSCharacterSet.whitespaceCharacterSet());
        string tok;
        // The result copies the text from here to the end of the token, with the original spacing.
        // For example, "12 km" gives "12 km" and "5.3ft" gives "5.3ft". A number with no token
        // still succeeds: "34" gives "34". Any non-whitespace run counts as the token.
        l0 = scanLocation();
        if (!scanDouble(ref v)) {
            return (false);
        }
        scanToken(out tok);
        l1 = scanLocation();
        result = _string.Substring((int)l0, (int)(l1 - l0));
        return (true);
    }

    public bool scanParameter(out Parameter result) {
        string str;
        if (!scanDoubleWithUnitsIntoString(out str)) {
            result = null;
            return false;
        }
        // Parameter then computes the metre value. For "12 km" the two-letter unit ends in m with
        // prefix k, so the value is 12000. On failure result is null.
        result = new Parameter(str);
        return (true);
    }

    public string remainderString() {
        return (_string.Substring((int)_scanLocation));
    }
    
    /// <summary>
    /// Moves one character without any skipping and returns false at end of text.
    /// </summary>
    public bool scanChar() {
        if (_scanLocation >= _string.Length) {
            return (false);
        }
        _scanLocation++;
        return (true);
    }

    public bool scanChar(out char result) {
        if (_scanLocation >= _string.Length) {
            result = '\0';
            return (false);
        }
        result = _string[(int)_scanLocation];
        _scanLocation++;
        return (true);
    }
    
    public bool isBiotSavartString() {
        uint i, n;
        // The skip-set characters stay consumed even when the answer is false.
        scanCharactersFromSet(_charactersToBeSkipped);
        i = _scanLocation;
        n = (uint)_string.Length;
        if (i < n) {
            if (_string[(int)i] == '{') {
                return (true);
            }
        }
        return (false);
    }

    public bool scanBiotSavartStringIntoString(out string result) {
        uint i, n = (uint)_string.Length, count = 0;
        char ch = '{';
        bool after_escape = false;
        int nesting_level = 1;
        result = null;
        if (!isBiotSavartString()) {
            return (false);
        }
        ch = '{';
        scanChar(); // skip {
        // A backslash makes the next character literal, so escaped braces do not change nesting.
        // The loop ends at the brace that matches the opening one. For example, "{a{b}c} x" yields
        // "a{b}c" and leaves the cursor before " x".
        for (i = _scanLocation; i < n; i++) {
            ch = _string[(int)i];
            if (after_escape) {
                after_escape = false;
            }
            else if (ch == '\\') {
                after_escape = true;
            }
            else if (ch == '}') {
                if (nesting_level == 1) {
                    break;
                }
                else {
                    nesting_level--;
                }
            }
            else if (ch == '{') {
                nesting_level++;
            }
            count++;
        }
        if (count > 0 || i < n) {	// {} is the empty string
            // Only \{ and \} are unescaped; other backslash pairs are kept as written.
            result = _string.Substring((int)_scanLocation, (int)count);
            result = result.Replace("\\{", "{");
            result = result.Replace("\\}", "}");
            if (i < n) {
                _scanLocation = _scanLocation + count + 1; // +1 for }
            }
            else {
                // An unterminated "{abc" still returns "abc" and leaves the cursor at the end. A
                // lone "{" returns false, but the brace has already been consumed.
                _scanLocation = _scanLocation + count; // loop processed to end of text, so set _scanLocation to end
            }
            return (true);
        }
        return (false);
    }

    public bool scanBiotSavartStatementIntoString(out string result) {
        uint i, n = (uint)_string.Length, count = 0, state = 0;
        bool after_escape = false;
        result = null;
        scanCharactersFromSet(_charactersToBeSkipped);
        // The statement ends at the first CR or LF outside braces. Line breaks inside braces and
        // escaped characters are kept. For example, "a {b\nc} d\ne" yields "a {b\nc} d". A '}'
        // with no open brace is an ordinary character.
        for (i = _scanLocation; i < n; i++) {
            char ch = _string[(int)i];
            if (after_escape) {
                after_escape = false;
            }
            else if (ch == '\\') {
                after_escape = true;
            }
            else if ((ch == '\n' || ch == '\r') && state == 0) {
                break;
            }
            else if (ch == '{') {
                state = state + 1;
            }
            else if (ch == '}' && state > 0) {
                state = state - 1;
            }
            count++;
        }
        if (count > 0) {
            result = _string.Substring((int)_scanLocation, (int)count);
            // The line break is not consumed; the cursor is left on it.
            _scanLocation = _scanLocation + count;
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// Runs the scanner on sample strings and prints each result and cursor to the console. For
    /// example, "-1" as a bool gives true, "45.32" as an int gives 45, and an empty string makes
    /// scanParameter fail.
    /// </summary>
    public static void test() {
        RSScanner scanner;
        string[] s;
        string[] units;
        bool ok;
        int i;
        int intValue;
        double d;
        bool value;
        Parameter parameter;

        s = new string [] { "0", "1", "100", "-1"};
        for (i = 0; i < s.Length; i++) {
            Console.WriteLine("----------------------------");
            Console.WriteLine("scanBool test, string = '{0}'", s[i]);
            scanner = new RSScanner(s[i]);
            scanner.describe();
            value = false;
            ok = scanner.scanBool(ref value);
            Console.WriteLine("rc = {0}", ok);
            Console.WriteLine("boolValue = {0}", value);
            scanner.describe();
        }

        s = new string [] { "45", "45.32", "-42.1", "34e2", "34.e-3", "1.34e-32.123" };
        for (i = 0; i < s.Length; i++) {
            Console.WriteLine("----------------------------");
            Console.WriteLine("scanInt test, string = '{0}'", s[i]);
            scanner = new RSScanner(s[i]);
            scanner.describe();
            intValue = 0;
            ok = scanner.scanInt(ref intValue);
            Console.WriteLine("rc = {0}", ok);
            Console.WriteLine("intValue = {0}", intValue);
            scanner.describe();
        }

        s = new string [] { "45", "45.32", "-42.1", "34e2", "34.e-3", "1.34e-32.123" };
        for (i = 0; i < s.Length; i++) {
            Console.WriteLine("----------------------------");
            Console.WriteLine("scanDouble test, string = '{0}'", s[i]);
            scanner = new RSScanner(s[i]);
            scanner.describe();
            d = 0;
            ok = scanner.scanDouble(ref d);
            Console.WriteLine("rc = {0}", ok);
            Console.WriteLine("doubleValue = {0}", d);
            scanner.describe();
        }

        {
            units = new string [] { "", "34", "45.32m", "12 km", "5.3ft" };
            for (i = 0; i < units.Length; i++) {
                Console.WriteLine("----------------------------");
                Console.WriteLine("scanParameter test, string = '{0}'", units[i]);
                scanner = new RSScanner(units[i]);
                scanner.describe();
                ok = scanner.scanParameter(out parameter);
                Console.WriteLine("rc = {0}", ok);
                if (parameter != null) {
                    Console.WriteLine("parameter = '{0}' = {1}", parameter.ToString(), parameter.mksValue());
                }
                else {
                    Console.WriteLine("parameter = null");
                }
                scanner.describe();
            }
        }
    }

    public void describe() {
        Console.WriteLine("_string = '{0}', _scanLocation = {1}", _string, _scanLocation);
    }

    private string _string;
    /// <summary>
    /// An index into _string. Scans only move it forward; setSource and setScanLocation can move it
    /// anywhere.
    /// </summary>
    private uint _scanLocation;
    private RSCharacterSet _charactersToBeSkipped;
}
