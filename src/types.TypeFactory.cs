using System;
using System.Collections;
using beldato.dingo.generator;

namespace beldato.dingo.types {
	/// <summary>
	/// TypeFactory creates the TypeInfo of the generated types, in the default
	/// namespace, each importing the namespaces added before it is created.
	/// </summary>
	public class TypeFactory {
		internal static ArrayList USING = new ArrayList();

		public static void AddUsingNamespace(String nameSpace) {
			USING.Add(nameSpace);
		}

		public static TypeInfo CreateTypeInfo(String name) {
			TypeInfo type = new TypeInfo(name, GeneratorDefaults.DEFAULT_NAMESPACE);
			type.GetUsing().AddRange(USING);
			return type;
		}
	}
}
