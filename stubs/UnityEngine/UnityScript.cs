// Stand-in for the UnityScript runtime helpers (not that runtime): the calls src/ makes.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// UnityScript's parseInt/parseFloat: the number at the start of the text, 0 or NaN when none.
		public static int parseInt(string s) => (int)parseFloat(s);
		public static float parseFloat(string s)
		{
			if (s == null) return float.NaN;
			s = s.Trim();
			int n = 0;
			while (n < s.Length && (char.IsDigit(s[n]) || s[n] == '.' || ((s[n] == '-' || s[n] == '+') && n == 0) || ((s[n] == 'e' || s[n] == 'E') && n > 0))) n++;
			while (n > 0 && !float.TryParse(s.Substring(0, n), NumberStyles.Float, CultureInfo.InvariantCulture, out _)) n--;
			return n == 0 ? float.NaN : float.Parse(s.Substring(0, n), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
