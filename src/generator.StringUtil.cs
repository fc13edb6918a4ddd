/*
 * Uppercases the first character, so "car" becomes "Car"; null and empty come back unchanged.
 */
using System;

namespace beldato.dingo.generator {
	public class StringUtil {
		public static String UpperFirstChar(String val) {
			if ( val == null || val.Length == 0 ) return val;
			return Char.ToUpper(val[0]) + val.Substring(1);
		}
	}
}
