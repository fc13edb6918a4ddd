using System;
using System.IO;
using System.Collections;
using System.Reflection;
using beldato.dingo.builder;

namespace beldato.dingo.reflection {
	/// <summary>
	/// EntityResolver finds types by their full name in the loaded assemblies (a
	/// registered assembly is loaded), and keeps the DelegatingBuilder registered for each type name.
	/// </summary>
	public class EntityResolver {
		public static StreamWriter LOG = null;
		internal static Hashtable BUILDERS = new Hashtable();

		public static Type FindType(String name) {
			Type type = LookUp(name);
			if ( type == null && ConfigConstants.AUTOLOAD_ASSEMBLIES ) {
				foreach (String file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) {
					RegisterAssembly(file);
					type = LookUp(name);
					if ( type != null ) break;
				}
			}
			return type;
		}

		internal static Type LookUp(String name) {
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
				Type type = asm.GetType(name);
				if ( type != null ) return type;
			}
			return null;
		}

		/* a path loads that file, a bare name loads that assembly */
		public static void RegisterAssembly(String name) {
			name = name.Trim();
			try {
				if ( name.EndsWith(".dll") || name.IndexOf('/') != -1 || name.IndexOf('\\') != -1 ) {
					Assembly.LoadFrom(Path.GetFullPath(name));
				}else {
					Assembly.Load(name);
				}
			}catch (Exception e) {
				if ( LOG != null ) LOG.Write("Could not load assembly "+name+": "+e.Message+"\r\n");
			}
		}

		public static void RegisterBuilder(String name, Object builder) {
			BUILDERS[name] = builder;
		}

		public static DelegatingBuilder FindBuilder(String name) {
			return BUILDERS[name] as DelegatingBuilder;
		}
	}
}
