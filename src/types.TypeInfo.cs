/*
 * Holds the model of one generated class, interface or enum: its name, namespace, optional suffix,
 * base class and the lists of interfaces, imports, fields, methods and properties. The getters
 * return the list instances themselves, so callers such as SchemaSerializer fill them in place.
 */
using System;
using System.Collections;

namespace beldato.dingo.types {
    /// <summary>
    /// Purpos: TypeInfo represents information about a class, an interface or an enum
    /// </summary>
    public class TypeInfo {
	   internal String NAME = null;
	   internal String NAMESPACE = null;
	   /// <summary>
	   /// Null unless set, as SchemaSerializer does with "Impl" for the class that implements a
	   /// generated interface.
	   /// </summary>
	   internal String SUFFIX = null;
	   internal String MODIFIER = "public";
	   internal String BASECLASS = null;
	   internal ArrayList INTERFACES = new ArrayList();
	   internal ArrayList USING = new ArrayList();
	   internal ArrayList FIELDS = new ArrayList();
	   internal ArrayList METHODS = new ArrayList();
	   internal ArrayList PROPS = new ArrayList();
	   /// <summary>
	   /// These flags are independent; SchemaSerializer sets isAbstract on classes, isInterface on
	   /// interfaces and isEnum on enums.
	   /// </summary>
	   internal bool isAbstract = false;
	   internal bool isInterface = false;
	   internal bool isEnum = false;

	  public TypeInfo(String name, String nameSpace) { 
	   		this.NAME = name;
	   		this.NAMESPACE = nameSpace;
	  }

	   public String GetName() { 
	   		return this.NAME;
	   }

	   public String GetNamespace() { 
	   		return this.NAMESPACE;
	   }

	   public String getSuffix() { 
	   		return this.SUFFIX;
	   }

	   public String GetModifier() { 
	   		return this.MODIFIER;
	   }

	   public String GetBaseClass() { 
	   		return this.BASECLASS;
	   }

	   /// <summary>
	   /// An empty string counts as no base, as does null.
	   /// </summary>
	   public bool HasParent() { 
	   		return this.BASECLASS != null && this.BASECLASS.Length > 0;
	   }

	   public ArrayList GetInterfaces() { 
	   		return this.INTERFACES;
	   }

	   public bool HasInterface() { 
	   		return this.INTERFACES.Count > 0;
	   }

	   public bool HasUsing() { 
	   		return this.USING.Count > 0;
	   }

	   public ArrayList GetUsing() { 
	   		return this.USING;
	   }

	   public ArrayList GetFields() { 
	   		return this.FIELDS;
	   }

	   public ArrayList GetMethods() { 
	   		return this.METHODS;
	   }

	   public ArrayList GetProperties() { 
	   		return this.PROPS;
	   }

	   public bool GetIsEnum() { 
	   		return this.isEnum;
	   }

	   public bool GetIsInterface() { 
	   		return this.isInterface;
	   }
    }
}
