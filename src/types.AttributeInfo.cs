using System;
using System.Collections;

namespace beldato.dingo.types {
    /// <summary>
    /// Purpos: AttributeInfo represents an attribute set on a property or a method
    /// </summary>
    public class AttributeInfo {
	   internal PropertyInfo PROPERTY = null;
	   internal String NAME = null;
	   internal ArrayList PROPS = new ArrayList();

	  public AttributeInfo(PropertyInfo prop) { 
	   		this.PROPERTY = prop;
	  }

	   public void SetAttribute(String name) { 
	   		this.NAME = name;
	   }

	   public String GetAttribute() { 
	   		return this.NAME;
	   }

	   public ArrayList GetProperties() { 
	   		return this.PROPS;
	   }
    }
}
