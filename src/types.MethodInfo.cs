/*
 * Records a method description: owning type, name, backing field, access modifier, get/set flags,
 * parameter strings and two attribute lists. Every field starts with a usable default, so an
 * instance can be filled step by step through the Add methods. The getters hand back the live
 * lists rather than copies, so callers that change them change this object.
 */
using System;
using System.Collections;

namespace beldato.dingo.types {
    /// <summary>
    /// Purpos: MethodInfo represents information about methods in a class
    /// </summary>
    public class MethodInfo {
	   internal TypeInfo CLASS = null;
	   internal ArrayList ATTRS = new ArrayList();
	   internal ArrayList CUSTATTR = new ArrayList();
	   internal FieldInfo FIELD = null;
	   internal String NAME = null;
	   /// <summary>
	   /// Defaults to "public"; the constructor keeps this default when given a null modifier, but
	   /// SetModifier stores whatever it gets, null included.
	   /// </summary>
	   internal String MODIFIER = "public";
	   internal bool IsGet = false;
	   internal bool IsSet = false;
	   /// <summary>
	   /// Holds parameters as plain strings, appended in call order by AddMethodParameter.
	   /// </summary>
	   internal ArrayList METHOD_PARAMS = new ArrayList();

	  public MethodInfo(TypeInfo type, String name, FieldInfo field, String modifier, bool isGet, bool isSet) { 
	   		this.CLASS = type;
	   		this.NAME = name;
	   		this.FIELD = field;
	   		if ( modifier != null ) MODIFIER = modifier;
	   		this.IsGet = isGet;
	   		this.IsSet = isSet;
	  }   
	   public ArrayList GetAttributes() { 
	   		return this.ATTRS;
	   }

	   public ArrayList GetCustomAttributes() { 
	   		return this.CUSTATTR;
	   }
	   
	   public bool GetIsGet() { 
	   		return this.IsGet;
	   }

	   public bool GetIsSet() { 
	   		return this.IsSet;
	   }

	   public FieldInfo GetFieldInfo() { 
	   		return this.FIELD;
	   }

	   public ArrayList GetMethodParameters() { 
	   		return this.METHOD_PARAMS;
	   }

	   public String GetModifier() { 
	   		return this.MODIFIER;
	   }
	   
	   public String GetName() { 
	   		return this.NAME;
	   }

	   public TypeInfo GetTypeInfo() { 
	   		return this.CLASS;
	   }
	   
	   /// <summary>
	   /// Stores the caller's list itself, so later AddAttribute calls append to it; passing null
	   /// makes AddAttribute throw.
	   /// </summary>
	   public void SetAttributes(ArrayList list) { 
	   		this.ATTRS = list;
	   }

	   public void SetCustomAttributes(ArrayList list) { 
	   		this.CUSTATTR = list;
	   }

	   public void SetIsGet(bool isGet) { 
	   		this.IsGet = isGet;
	   }

	   public void SetIsSet(bool isSet) { 
	   		this.IsSet = isSet;
	   }

	   public void SetFieldInfo(FieldInfo field) { 
	   		this.FIELD = field;
	   }

	   public void SetModifier(String modify) { 
	   		this.MODIFIER = modify;
	   }
	   
	   public void SetName(String name) { 
	   		this.NAME = name;
	   }
	   
	   public void AddMethodParameter(string param) { 
	   		this.METHOD_PARAMS.Add(param);
	   }
	   public void AddAttribute(AttributeInfo attr) { 
	   		this.ATTRS.Add(attr);
	   }
	   
	   public void AddCustomAttribute(CustomAttributeInfo cusattr) { 
	   		this.CUSTATTR.Add(cusattr);
	   }
   }
}
