/*
 * Describes a property through its owning type, name, backing field and two attribute lists.
 * Attributes can be added as ready objects or built by CreateAttributeInfo, which links the new
 * attribute back to this property and registers it before setting its name.
 */
using System;
using System.Collections;

namespace beldato.dingo.types {
    /// <summary>
    /// Purpos: PropertyInfo represents information about properties
    /// </summary>
    public class PropertyInfo {
	   internal TypeInfo CLASS = null;
	   internal ArrayList ATTRS = new ArrayList();
	   internal ArrayList CUSTATTR = new ArrayList();
	   internal FieldInfo FIELD = null;
	   internal String NAME = null;
	   
	  public PropertyInfo(TypeInfo type, String name, FieldInfo field) { 
	   		this.CLASS = type;
	   		this.NAME = name;
	   		this.FIELD = field;
	   }

	   public ArrayList GetAttributes() { 
	   		return this.ATTRS;
	   }

	   public ArrayList GetCustomAttributes() { 
	   		return this.CUSTATTR;
	   }
	   
	   public String GetName() { 
	   		return this.NAME;
	   }

	   public FieldInfo GetFieldInfo() { 
	   		return this.FIELD;
	   }

	   public TypeInfo GetTypeInfo() { 
	   		return this.CLASS;
	   }
	   
	   /// <summary>
	   /// Replaces the list reference outright; attributes already created by CreateAttributeInfo
	   /// stay in the old list and are no longer returned by GetAttributes.
	   /// </summary>
	   public void SetAttributes(ArrayList list) { 
	   		this.ATTRS = list;
	   }

	   public void SetCustomAttributes(ArrayList list) { 
	   		this.CUSTATTR = list;
	   }
	   
	   public void SetName(String name) { 
	   		this.NAME = name;
	   }

	   public void SetFieldInfo(FieldInfo field) { 
	   		this.FIELD = field;
	   }

	   public void SetTypeInfo(TypeInfo type) { 
	   		this.CLASS = type;
	   }
	   
	   public void AddAttribute(AttributeInfo attr) { 
	   		this.ATTRS.Add(attr);
	   }
	   
	   public void AddCustomAttribute(CustomAttributeInfo cusattr) { 
	   		this.CUSTATTR.Add(cusattr);
	   }
	   
	   /* Factory methods to create attributes */
	   public AttributeInfo CreateAttributeInfo(string name) { 
	   		AttributeInfo att = new AttributeInfo(this);
	   		// Added before SetAttribute runs, so the attribute is already in the list even if
	   		// setting the name throws.
	   		this.ATTRS.Add(att);
	   		att.SetAttribute(name);
	   		return att;
	   }	   
    }
}
