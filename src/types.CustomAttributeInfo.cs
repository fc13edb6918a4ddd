namespace beldato.dingo.types {
    /// <summary>
    /// Purpos: CustomAttributeInfo represents a custom attribute of a property or a method
    /// </summary>
    public class CustomAttributeInfo {
    }
}
