using System;

namespace beldato.dingo.generator {
	/// <summary>
	/// GeneratorDefaults holds the settings that the generation runs with.
	/// JavaCompiler.Main reads them from the program's config file.
	/// </summary>
	public class GeneratorDefaults {
		public static String DEFAULT_OUTPUT = "";
		public static String DEFAULT_NAMESPACE = "generated";
		public static String DEFAULT_JAVA_FILE_EXTENSION = ".java";
		public static String DEFAULT_LICENSE = "";
		public static bool USE_INTERFACES = false;
		public static bool USE_ABSTRACT_CLASSES = false;
		public static bool ELEMENT_EXTEND_BASETYPE = false;
		public static bool USE_JXB_EXTEND = false;
		public static bool SUPPORT_XML_SERIALIZER = false;
	}
}
