using System.Text;
using beldato.dingo.types;

namespace beldato.dingo.builder {
	/// <summary>
	/// DelegatingBuilder is implemented by the user's own plug-in builders. One is registered
	/// for a base class or interface name and writes code for the types that extend it.
	/// </summary>
	public interface DelegatingBuilder {
		void SetTabs(int tabs);
		void GenerateField(TypeInfo type, StringBuilder builder);
		void GenerateProperty(TypeInfo type, StringBuilder builder);
		void GenerateMethod(TypeInfo type, StringBuilder builder);
		void GenerateSupportingMethods(TypeInfo type, StringBuilder builder);
	}
}
