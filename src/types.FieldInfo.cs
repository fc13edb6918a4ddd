using System;

namespace beldato.dingo.types {
    /// <summary>
    /// Purpos: FieldInfo represents information about a field of a class or a value of an enum
    /// </summary>
    public class FieldInfo {
	   internal String NAME = null;
	   internal String FIELDTYPE = null;
	   internal String MODIFIER = "private";

	  public FieldInfo(String name, String fieldType) { 
	   		this.NAME = name;
	   		this.FIELDTYPE = fieldType;
	  }

	   public String GetName() { 
	   		return this.NAME;
	   }

	   public String GetFieldType() { 
	   		return this.FIELDTYPE;
	   }

	   public String GetModifier() { 
	   		return this.MODIFIER;
	   }
    }
}
