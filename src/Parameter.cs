// A Parameter is a scalar length with units
//
//  .length = new Parameter (5.1, "in")
//  .length.rootValue() to get root numeric value (i.e. 5.1 in this case)
//  .length.units() to get units value (i.e. "in" in this case)
//  .length.mksValue() to get value in meters
//  .length.ToString() to get the text as given
//
public class Parameter {
    public Parameter (double x) {
        // The stored text, not x, is what the parameter keeps. Six significant digits in invariant
        // culture give a '.' decimal point in any locale, so 1.23456789 is kept as "1.23457".
        setString (x.ToString ("G6", System.Globalization.CultureInfo.InvariantCulture));
    }

    public Parameter (double x, string units) {
        // Units follow the number with no space: 5.1 and "in" give "5.1in". Null units leave just
        // the number.
        setString (x.ToString ("G6", System.Globalization.CultureInfo.InvariantCulture) + units);
    }

    public Parameter (string s) {
        setString (s);
    }

    private void setString (string s) {
        _string = s;
        // The meter value is computed once here. setString runs only from the constructors, so
        // _string never changes afterwards and the cache stays valid.
        _mksValue = mksValueForString (_string);
    }

    /// <summary>
    /// 'µ' and 'u' both mean micro. An unknown prefix returns false and leaves scale at 1.
    /// </summary>
    static bool mks_prefix (char prefix, out double scale) {
        scale = 1;

        if (prefix == 'd') {
            scale = 1e-1;
        }
        else if (prefix == 'c') {
            scale = 1e-2;
        }
        else if (prefix == 'm') {
            scale = 1e-3;
        }
        else if (prefix == 'µ') {
            scale = 1e-6;
        }
        else if (prefix == 'u') {
            scale = 1e-6;
        }
        else if (prefix == 'n') {
            scale = 1e-9;
        }
        else if (prefix == 'p') {
            scale = 1e-12;
        }
        else if (prefix == 'f') {
            scale = 1e-15;
        }
        else if (prefix == 'k') {
            scale = 1e+3;
        }
        else if (prefix == 'M') {
            scale = 1e+6;
        }
        else if (prefix == 'G') {
            scale = 1e+9;
        }
        else if (prefix == 'T') {
            scale = 1e+12;
        }
        else {
            return (false);
        }

        return (true);
    }

    // root value, i.e. 3.4 m is 3.4
    public double rootValue () {
        double v = 0;
        RSScanner scanner = new RSScanner (_string);
        scanner.scanDouble (ref v);
        return (v);
    }

    // units, i.e. 3.4 m is m
    // Returns null if not found.
    public string units () {
        double v = 0;
        string u;
        RSScanner scanner = new RSScanner (_string);
        scanner.scanDouble (ref v);
        if (scanner.scanToken (out u)) {
            return (u);
        }
        return (null);
    }

    // MKS value in meters
    public double mksValue () {
        return (_mksValue);
    }

    /// <summary>
    /// Only "ft", "in" and two-character tokens ending in 'm' with a known prefix are scaled. A
    /// bare number, "m", or any other token keeps the number as given, so "5in" is 0.127 but "3yd"
    /// is 3.
    /// </summary>
    public static double mksValueForString (string s) {
        char prefix = ' ';
        double value = 0;
        double scale;
        string units;
        bool ok;
        RSScanner scanner = new RSScanner (s);
        scanner.scanDouble (ref value);
        ok = scanner.scanToken (out units);
        if (ok) {
            if (units == "ft") {
                value = value * 0.30479999999999996;
            }
            else if (units == "in") {
                value = value * 25.4e-3;
            }
            else if (units.Length == 2 && units[1] == 'm') {
                prefix = units[0];
                if (mks_prefix (prefix, out scale)) {
                    value = value * scale;
                }
            }
        }
        return (value);
    }

    public override string ToString () {
        return (_string);
    }

    private string _string;
    private double _mksValue; // for efficiency
}
