namespace beldato.dingo.reflection {
	/// <summary>
	/// ConfigConstants holds the settings of the EntityResolver.
	/// </summary>
	public class ConfigConstants {
		/* look for a type that is not found in the .dll files of the program's own folder */
		public static bool AUTOLOAD_ASSEMBLIES = false;
	}
}
