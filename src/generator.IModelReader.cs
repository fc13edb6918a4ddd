using System;
using System.Collections;

namespace beldato.dingo.generator {
	/// <summary>
	/// IModelReader reads a model file into a list of TypeInfo.
	/// </summary>
	public interface IModelReader {
		ArrayList Parse(String file);
		ArrayList GetConvertedTypes();
	}
}
