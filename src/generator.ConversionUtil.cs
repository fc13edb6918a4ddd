using System;
using System.Collections;

namespace beldato.dingo.generator {
	/// <summary>
	/// ConversionUtil maps the built-in types of XML Schema to the types of the
	/// target language. LANGUAGE_TYPE 2 is Java, the only language there is.
	/// boolean, byte, short, int, long, float and double keep their names.
	/// </summary>
	public class ConversionUtil {
		public static int LANGUAGE_TYPE = 2;
		internal static Hashtable JAVA_TYPES = new Hashtable();

		static ConversionUtil() {
			Map("String", "string normalizedString token language Name NCName ID IDREF IDREFS ENTITY ENTITIES NMTOKEN NMTOKENS anyURI QName NOTATION duration anySimpleType");
			Map("java.math.BigDecimal", "decimal");
			Map("java.math.BigInteger", "integer nonPositiveInteger negativeInteger nonNegativeInteger positiveInteger unsignedLong");
			Map("long", "unsignedInt");
			Map("int", "unsignedShort");
			Map("short", "unsignedByte");
			Map("java.util.Calendar", "dateTime date time gYear gYearMonth gMonth gMonthDay gDay");
			Map("byte[]", "base64Binary hexBinary");
			Map("Object", "anyType");
		}

		internal static void Map(String javaType, String xsdTypes) {
			foreach (String xsdType in xsdTypes.Split(' ')) JAVA_TYPES[xsdType] = javaType;
		}

		/* the java type of a built-in type; any other name comes back as written */
		public static String ToLanguageType(String xsdType) {
			String javaType = (String)JAVA_TYPES[xsdType];
			return javaType != null ? javaType : xsdType;
		}
	}
}
