// Stand-in for Microsoft.VisualBasic.dll, the VB runtime: Debian's Mono ships none and NuGet's package lacks
// Versioned, CompareMethod and Strings.Split. Only the members the page calls, with VB's semantics:
// a null string converts to 0, "" is not numeric, a non-number throws InvalidCastException.
namespace Microsoft.VisualBasic {
    public enum CompareMethod {
        Binary = 0,
        Text = 1,
    }

    public static class Strings {
        public static string[] Split(string expression, string delimiter, int limit, CompareMethod compare) {
            if (string.IsNullOrEmpty(expression)) {
                return new string[] { "" };
            }
            if (string.IsNullOrEmpty(delimiter)) {
                return new string[] { expression };
            }
            System.StringComparison comparison = (compare == CompareMethod.Text) ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal;
            System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
            int start = 0;
            int found;
            while (((limit < 0) || (parts.Count < (limit - 1))) && ((found = expression.IndexOf(delimiter, start, comparison)) >= 0)) {
                parts.Add(expression.Substring(start, (found - start)));
                start = (found + delimiter.Length);
            }
            parts.Add(expression.Substring(start));
            return parts.ToArray();
        }
    }
}

namespace Microsoft.VisualBasic.CompilerServices {
    public static class Versioned {
        public static bool IsNumeric(object expression) {
            if ((expression is string) || (expression is char)) {
                double value;
                // Hex or octal strings such as "&H1F" give false in this stub, whereas VB's
                // IsNumeric accepts them.
                return double.TryParse(expression.ToString().Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture, out value);
            }
            return ((expression is System.IConvertible) && !(expression is System.DateTime) && !(expression is System.DBNull) && !(expression is bool));
        }
    }

    public static class Conversions {
        public static double ToDouble(object value) {
            if (value == null) {
                return 0;
            }
            if (value is string) {
                double result;
                // A string such as "&H10" throws in this stub, while VB's own conversion reads it
                // as 16.
                if (double.TryParse(((string)value).Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture, out result)) {
                    return result;
                }
                throw new System.InvalidCastException("Conversion from string \"" + value + "\" to type 'Double' is not valid.");
            }
            return System.Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        public static int ToInteger(object value) {
            return checked((int)System.Math.Round(ToDouble(value), System.MidpointRounding.ToEven));
        }

        public static decimal ToDecimal(object value) {
            decimal result;
            if ((value is string) && decimal.TryParse(((string)value).Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.CurrentCulture, out result)) {
                return result;
            }
            if ((value == null) || (value is string)) {
                return System.Convert.ToDecimal(ToDouble(value));
            }
            return System.Convert.ToDecimal(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        public static string ToString(object value) {
            return (value == null) ? null : System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }
    }

    public static class Operators {
        public static bool ConditionalCompareObjectEqual(object left, object right, bool textCompare) {
            // Null compared with "" falls to the numeric branch in this stub and throws
            // InvalidCastException, while VB treats them as equal strings; two dates also throw
            // instead of being compared.
            if ((left is string) && (right is string)) {
                return (string.Compare((string)left, (string)right, textCompare ? System.StringComparison.CurrentCultureIgnoreCase : System.StringComparison.Ordinal) == 0);
            }
            return (Conversions.ToDouble(left is System.DBNull ? null : left) == Conversions.ToDouble(right is System.DBNull ? null : right));
        }
    }

    public static class Utils {
        public static System.Array CopyArray(System.Array arySrc, System.Array aryDest) {
            if (arySrc != null) {
                System.Array.Copy(arySrc, aryDest, System.Math.Min(arySrc.Length, aryDest.Length));
            }
            return aryDest;
        }
    }
}
