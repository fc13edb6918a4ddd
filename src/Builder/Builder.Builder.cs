using System;
using System.Text;

namespace beldato.dingo.builder {
	/// <summary>
	/// Builder generates the source of a type into a StringBuilder and saves it to a file.
	/// </summary>
	public interface Builder {
		Boolean GenerateSource(Object type, StringBuilder builder);
		Boolean SaveSource(string path);
	}
}
