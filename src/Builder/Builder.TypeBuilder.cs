namespace beldato.dingo.builder {
	/// <summary>
	/// TypeBuilder is a builder that can hand the fields, methods and properties
	/// of a type to the DelegatingBuilder registered for its base class or interface.
	/// </summary>
	public interface TypeBuilder {
		void SetDelegateMethod(bool delegateMethod);
		void SetDelegateProperty(bool delegateProp);
		void SetDelegateField(bool delegateField);
	}
}
