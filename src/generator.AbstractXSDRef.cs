using System;

namespace beldato.dingo.generator {
	/// <summary>
	/// AbstractXSDRef is the base of a reference to a schema file.
	/// </summary>
	public abstract class AbstractXSDRef {
		internal String inputFile = null;
	}
}
