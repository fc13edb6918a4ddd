/*
 * Turns a TypeInfo into Java source text collected in a StringBuilder, then writes that text to a
 * file. GenerateSource stores the type in TYPE and runs GenerateClassFromType, which writes the
 * license, the package line and the imports, and then either a class or interface body or an enum.
 * A class body gets fields, a constructor, getters and setters, and then extra members from
 * builders that EntityResolver has registered for the base class or the interfaces. The delegate
 * flags choose between formatting members here and handing them to such a DelegatingBuilder.
 * Indentation is shared state in AbstractBuilder: WriteTabs, PushTab and PopTab read and change
 * one tab depth. TYPE must be set through GenerateSource before any Generate method runs, because
 * each of them reads it.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using beldato.dingo.generator;
using beldato.dingo.w3c;
using beldato.dingo.types;
using beldato.dingo.reflection;

namespace beldato.dingo.builder {

        /// <summary>
        /// JavaBuilder is a class that implements the Builder. The main purpos of
        /// JavaBuilder is to generate Java source code from class informations.
        /// JavaBuilder requires the type info to be of ClassInfo. 
        /// </summary>
        public class JavaBuilder : AbstractBuilder, Builder, TypeBuilder {

		/// <summary>
		/// Output buffer for every Generate method. GenerateSource(type, builder) swaps it for the
		/// caller's buffer, so after that the caller owns the text and must clear it between types.
		/// </summary>
		internal StringBuilder BUILDER = new StringBuilder();
		internal String BASEDIR = null;
		/// <summary>
		/// The type being generated. It stays null until GenerateSource accepts a TypeInfo, and
		/// every Generate method dereferences it.
		/// </summary>
		internal TypeInfo TYPE = null;

		private bool HASPREPROCESS = false;
		private bool HASPOSTPROCESS = false;

		/// <summary>
		/// When set, field, method or property generation is passed to the DelegatingBuilder found
		/// for the base class or the interfaces instead of being written here.
		/// </summary>
		protected bool DELEGATEFIELD = false;
		protected bool DELEGATEMETHODGEN = false;
		protected bool DELEGATEPROPGEN = false;

           public JavaBuilder() {
           }

           public String ToSourceString() {
                return BUILDER.ToString();
           }

           /*
            * this method outputs to file
            */
           public Boolean SaveSource(string path) {
				
				// The second argument opens the file in append mode, so saving to an existing path
				// adds the text at its end rather than replacing the file.
				StreamWriter writer = new StreamWriter(path,true);
				
				if (writer != null) {

					writer.Write(BUILDER.ToString());
					writer.Close();
					return true;
				}
				return false;
           }

           public Boolean GenerateSource(Object type) {
				// Only a TypeInfo or a subclass is accepted. Any other object returns false and
				// leaves the buffer untouched.
				if (type is TypeInfo ) {						
					this.TYPE = (TypeInfo)type;
					this.GenerateClassFromType();
					return true;
				}
				return false;
           }

           public Boolean GenerateSource(Object type, StringBuilder builder) {
                // From here on, ToSourceString and SaveSource read the caller's buffer rather than
                // the one this instance created.
                this.BUILDER = builder;
                return this.GenerateSource(type);
           }

           public Boolean SupportsType(Object infotype) {
                if (infotype is TypeInfo) return true;
                else return false;
           }

           /*
            * Set delegate of methods to true or false
            */
           public void SetDelegateMethod(bool delegateMethod) {
				DELEGATEMETHODGEN = delegateMethod;
           }

           /*
            * Set delegate of properties to true or false
            */
           public void SetDelegateProperty(bool delegateProp) {
				DELEGATEPROPGEN = delegateProp;
           }

           /*
            * Set delegate of fields to true or false
            */
           public void SetDelegateField(bool delegateField) {
				DELEGATEFIELD = delegateField;
           }

           public void GenerateClassFromType() {

					// The license is written first so that it comes before the package line in the
					// output.
					GenerateLicense();					
					GeneratePackageDeclaration();
           }

           public void GeneratePackageDeclaration() {
					// The namespace becomes the Java package as it stands, so namespace "a.b"
					// gives "package a.b;".
					BUILDER.Append("package " + TYPE.GetNamespace() + ";\r\n");
					// Imports go right after the package line and before the type declaration,
					// which is the order Java requires.
					GenerateUsingDeclaration();
					if ( !TYPE.GetIsEnum()) {
						GenerateClassDeclaration();
					}else {
						GenerateEnumClass();
					}
           }

           public void GenerateLicense() {
                BUILDER.Append(GeneratorDefaults.DEFAULT_LICENSE);
           }

           public void GenerateUsingDeclaration() {
                if ( TYPE.HasUsing() ) {
                     // Each using entry is written verbatim as an import.
                     IEnumerator namespaces = TYPE.GetUsing().GetEnumerator();
                     while (namespaces.MoveNext()) {
                          BUILDER.Append("import " + (String)namespaces.Current + ";\r\n");
                     }
                }
				// Each interface is also imported by its qualified name, so interface Foo in
				// namespace com.x adds "import com.x.Foo;".
				if (TYPE.GetInterfaces().Count > 0) {
					IEnumerator interfaces = TYPE.GetInterfaces().GetEnumerator();
					while ( interfaces.MoveNext() ) {
						TypeInfo interf = (TypeInfo)interfaces.Current;
						BUILDER.Append("import " + interf.GetNamespace() + "." + interf.GetName() + ";\r\n");
					}
				}
				BUILDER.Append("\r\n");
           }

           public void GenerateClassDeclaration() {
				AbstractBuilder.WriteTabs(BUILDER);
			

				/* now we build the class */
				BUILDER.Append(TYPE.GetModifier()+" ");
				// Abstract classes and suffixed classes get the name plus getSuffix, while
				// interfaces get the bare name. In C#, concatenating a null suffix adds nothing.
				if ( TYPE.isAbstract ) {
					BUILDER.Append("abstract class "+TYPE.GetName()+TYPE.getSuffix()+" ");
				}
				else if (TYPE.isInterface) {
					BUILDER.Append("interface " + TYPE.GetName() + " ");
				}else if ( TYPE.getSuffix() != null ) {
					BUILDER.Append("class "+TYPE.GetName()+TYPE.getSuffix()+" ");
				}else {
					BUILDER.Append("class "+TYPE.GetName()+" ");
				}
				             	
				if ( TYPE.HasParent() || TYPE.HasInterface() ) {
					// Stays false until the first interface is written, so a comma goes only
					// before the later ones. Interfaces A and B give " implements A, B".
					Boolean first = false;
					// A base class is written only when it is non-null and non-empty. With base
					// Base and interface A, the header reads "extends Base implements A".
					if ( TYPE.GetBaseClass()!= null && TYPE.GetBaseClass().Length > 0 ) {
						BUILDER.Append("extends ");
						BUILDER.Append(TYPE.GetBaseClass());
					}
					if ( TYPE.GetInterfaces().Count > 0) {
						BUILDER.Append(" implements ");
						IEnumerator interfaces = TYPE.GetInterfaces().GetEnumerator();
						while (interfaces.MoveNext()) {
							if ( first ) BUILDER.Append(", ");
							TypeInfo interf = (TypeInfo)interfaces.Current;
							BUILDER.Append(interf.GetName());
							first = true;
						}
					}
				}
				BUILDER.Append("\r\n");
				AbstractBuilder.WriteTabs(BUILDER);
				BUILDER.Append("{\r\n");
				// Members are indented one level deeper. The PopTab below restores the depth
				// before the closing brace is written.
				AbstractBuilder.PushTab();

				/* generate the fields in the class */
				GenerateFieldDeclaration();

				
				/* generate the constructor of the class */
				GenerateConstructor();


				/* generate all the methods of the class */
				GenerateMethodDeclaration();	
                
				// Runs last, so methods from registered builders follow the generated getters and
				// setters.
				GenerateSupportingContent();

				AbstractBuilder.PopTab();
				AbstractBuilder.WriteTabs(BUILDER);
				BUILDER.Append("}\r\n");
           }

           /*
            * GenerateEnumClass generates a enum type class.
            * If the class is an enum type and there are fields, 
            * we generate the fields as enumeration. 
            * Otherwise we ignore the fields.
            */
           public void GenerateEnumClass() {
				AbstractBuilder.WriteTabs(BUILDER);
				// An enum header uses the bare name, without the suffix that classes get.
				BUILDER.Append(TYPE.GetModifier()+" enum "+TYPE.GetName()+"\r\n");
				AbstractBuilder.WriteTabs(BUILDER);
				BUILDER.Append("{\r\n");
				AbstractBuilder.PushTab();
				ArrayList enumType = TYPE.GetFields();
				// Fields become constants separated by ",\r\n". Fields RED and GREEN give "RED,",
				// a line break and "GREEN", with no trailing comma or semicolon.
				for ( int i=0; i < enumType.Count; i++) {
					if ( i > 0 ) BUILDER.Append(",\r\n");
					AbstractBuilder.WriteTabs(BUILDER);
					FieldInfo fi = (FieldInfo)enumType[i];
					BUILDER.Append(fi.GetName());
				}
				/* add final line feed to make it pretty */
				BUILDER.Append("\r\n");
				AbstractBuilder.PopTab();
				AbstractBuilder.WriteTabs(BUILDER);
				BUILDER.Append("}\r\n");
           }

           /*
            * Method: 	GenerateConstructor
            * Purpose: 	This method generates a constructor for the class specified in TYPE.
            */
           public void GenerateConstructor()
		   {
				/* if the class is an interface, we will not generate a constructor */
				if (!TYPE.GetIsInterface())
				{
					AbstractBuilder.WriteTabs(BUILDER);
					// A Java constructor must match the class name, so the suffix is added here
					// the same way as in the class declaration. The body is left empty.
					BUILDER.Append(TYPE.GetModifier() + " " + TYPE.GetName());
					if (TYPE.getSuffix()!=null) BUILDER.Append(TYPE.getSuffix());
					BUILDER.Append("()\r\n");

					AbstractBuilder.WriteTabs(BUILDER);
					BUILDER.Append("{\r\n");

					AbstractBuilder.WriteTabs(BUILDER);
					BUILDER.Append("}\r\n");
				}
		   }

		   public void GenerateFieldDeclaration() {
				// Interfaces and types without fields get nothing written, and no delegation
				// happens either.
				if (!TYPE.GetIsInterface() && (TYPE.GetFields().Count > 0)) {
					if (!DELEGATEFIELD) {
						IEnumerator fields = TYPE.GetFields().GetEnumerator();
						while ( fields.MoveNext()) {
							FieldInfo fi = (FieldInfo)fields.Current;
							this.FormatFieldItem(BUILDER, fi);
						}
						// A blank line separates the field block from the constructor that
						// follows.
						BUILDER.Append("\r\n");
					}else {
						this.DelegateFieldDeclaration();
					}
				}
		   }

           /*
            * Method: GeneratePropertyDeclaration 
            *
            * Purpose:  This methods generate the properties of the class specified in TYPE.
            */
		    public void GeneratePropertyDeclaration() {	
				// Properties are written here only for a non-interface type that has properties
				// and delegation switched off. Every other case, including an interface or an
				// empty list, goes to DelegatePropertyDeclaration.
				if (!TYPE.GetIsInterface() && TYPE.GetProperties().Count > 0 && !DELEGATEPROPGEN) {
					IEnumerator items = TYPE.GetProperties().GetEnumerator();
					while ( items.MoveNext() ) {
						PropertyInfo item = (PropertyInfo)items.Current;
						/* to avoid using the same identifier as the class */
						if ( StringUtil.UpperFirstChar(item.NAME) == TYPE.GetName()) {
							item.NAME = "_" + item.NAME;
						}
						FormatPropertyItem(BUILDER, item);
					}
					BUILDER.Append("\r\n");
				}else {
					this.DelegatePropertyDeclaration();
				}
			}

			/* 
			 * generates the setter and getter for all its class members.
			 */
			public void GenerateMethodDeclaration() {
				if (!TYPE.GetIsInterface()) {
				   // For classes, an empty method list goes to delegation just as the delegate
				   // flag does.
				   if ( TYPE.GetMethods().Count > 0 && !DELEGATEMETHODGEN) {
						IEnumerator methods = TYPE.GetMethods().GetEnumerator();
							while (methods.MoveNext()) {
							   MethodInfo meth = (MethodInfo)methods.Current;
							   // GetIsGet decides the form. Any method that is not a getter is
							   // written as a setter.
							   if ( meth.GetIsGet() ) {
									/* generates a getter for that variable */
									FormatGetMethodItem(BUILDER, meth);
							   }else {
									/* generate a setter for that variable */
									FormatSetMethodItem(BUILDER, meth);
								}
							}
					}else {
						this.DelegateMethodDeclaration();
					}
				}else {
					/* create the methods as part of the interface */
					IEnumerator methods = TYPE.GetMethods().GetEnumerator();
					// Interfaces always get bare signatures here, whatever the delegate flag says.
					while ( methods.MoveNext() ) {
					   MethodInfo meth = (MethodInfo)methods.Current;
					   if ( meth.GetIsGet() ) {
							/* generates a getter for that variable */
							this.FormatInterfaceGetMethod(BUILDER,meth);
					   }else {
							/* generate a setter for that variable */
							this.FormatInterfaceSetMethod(BUILDER,meth);
						}
					}
				}
			}

		   public void GenerateSupportingContent() {
				if (!TYPE.GetIsInterface()) {
				   // Extra members come from the builder registered under the base class string
				   // and from one for each interface's qualified name. Each builder found gets
				   // this builder's tab count and appends into BUILDER for TYPE.
				   if ( TYPE.GetBaseClass() != null || TYPE.GetInterfaces().Count > 0) {
					   if ( TYPE.GetBaseClass() != null ) {
						   DelegatingBuilder bldr = EntityResolver.FindBuilder(TYPE.GetBaseClass());
						   if ( bldr != null ) {
							   bldr.SetTabs(this.GetBaseTabCount());
							   bldr.GenerateSupportingMethods(TYPE,BUILDER);
						   }
					   }
					   if ( TYPE.GetInterfaces().Count > 0 ) {
						    IEnumerator interfaces = TYPE.GetInterfaces().GetEnumerator();
							while (interfaces.MoveNext()) {
							   TypeInfo info = (TypeInfo)interfaces.Current;
							   // Interfaces are looked up by "namespace.name", while the base
							   // class is looked up by its GetBaseClass string as it stands.
							   DelegatingBuilder bldr = EntityResolver.FindBuilder(info.GetNamespace()+"."+info.GetName());
							   if ( bldr != null ) {
								   bldr.SetTabs(this.GetBaseTabCount());
								   bldr.GenerateSupportingMethods(TYPE,BUILDER);
							   }
							}
					   }
				   }
				}
		   }
		  
           /*
            * Method: DelegateFieldDeclaration
            * 
            * Purpose: This method is used to delegate the generation of fields to other builder. If 
            * the base class is found, we delegate to the builder registered with resolver.
            * If there is no base, or builder is found, do nothing.
            */
           public void DelegateFieldDeclaration() {
				// Fields may come from several builders: the base class builder first, then every
				// interface that resolves to a builder.
				if ( TYPE.GetBaseClass() != null ) {
					/* now we resolve the base class */
					DelegatingBuilder bldr = EntityResolver.FindBuilder(TYPE.GetBaseClass());
					if ( bldr != null ) {
						bldr.SetTabs(this.GetBaseTabCount());
						bldr.GenerateField(TYPE,BUILDER);
					}
				}
				if ( TYPE.GetInterfaces().Count > 0 ) {
					 IEnumerator interfaces = TYPE.GetInterfaces().GetEnumerator();
					 while (interfaces.MoveNext()) {
						TypeInfo info = (TypeInfo)interfaces.Current;
						DelegatingBuilder bldr = EntityResolver.FindBuilder(info.GetNamespace()+"."+info.GetName());
						if ( bldr != null ) {
							bldr.SetTabs(this.GetBaseTabCount());
							bldr.GenerateField(TYPE,BUILDER);
						}
					}
				}
		   }
		   public void DelegatePropertyDeclaration() {
				if ( TYPE.GetBaseClass() != null ) {
					/* now we resolve the base class */
					DelegatingBuilder bldr = EntityResolver.FindBuilder(TYPE.GetBaseClass());
					if ( bldr != null ) {
						bldr.SetTabs(this.GetBaseTabCount());
						bldr.GenerateProperty(TYPE,BUILDER);
					}
				}
				// Unlike fields, only the first interface with a registered builder is used,
				// because the loop stops at the first match. If I1 has no builder and I2 and I3
				// both do, only I2's builder writes properties.
				if ( TYPE.GetInterfaces().Count > 0 ) {
					DelegatingBuilder bldr=null;
					 IEnumerator interfaces = TYPE.GetInterfaces().GetEnumerator();
					 while (interfaces.MoveNext()) {
						TypeInfo info = (TypeInfo)interfaces.Current;
						bldr = EntityResolver.FindBuilder(info.GetNamespace()+"."+info.GetName());
						if ( bldr != null ) {
							break;
						}
					}
					if( bldr != null ) {
						bldr.SetTabs(this.GetBaseTabCount());
						bldr.GenerateProperty(TYPE,BUILDER);
					}
				}
		   }
		   public void DelegateMethodDeclaration() {
				if ( TYPE.GetBaseClass() != null ) {
					/* now we resolve the base class */
					DelegatingBuilder bldr = EntityResolver.FindBuilder(TYPE.GetBaseClass());
					if ( bldr != null ) {
						bldr.SetTabs(this.GetBaseTabCount());
						bldr.GenerateMethod(TYPE,BUILDER);
					}
				}
				// The same first-match rule as for properties applies. Any later interface
				// builders are not asked to generate methods.
				if ( TYPE.GetInterfaces().Count > 0 ) {
					DelegatingBuilder bldr=null;
					 IEnumerator interfaces = TYPE.GetInterfaces().GetEnumerator();
					 while (interfaces.MoveNext()) {
						TypeInfo info = (TypeInfo)interfaces.Current;
						bldr = EntityResolver.FindBuilder(info.GetNamespace()+"."+info.GetName());
						if ( bldr != null ) {
							break;
						}
					}
					if ( bldr != null ) {
						bldr.SetTabs(this.GetBaseTabCount());
						bldr.GenerateMethod(TYPE,BUILDER);
					}
				}
		   }

           public static void FormatAttributeItem(StringBuilder builder, AttributeInfo attribute) 
		   {
				AbstractBuilder.WriteTabs(builder);
				// The result has the form "@Name(a,b)", with no spaces between entries. Each entry
				// is cast to String, so every item in the list must be a string.
				builder.Append("@" +  attribute.GetAttribute() + "(");
			   
				ArrayList props = attribute.GetProperties();
				for ( int i=0; i < props.Count ; i++) {
					if ( i > 0 ) builder.Append(",");
					builder.Append( (String)props[i]);
				}
				builder.Append(")\r\n");
           }

           public void FormatFieldItem(StringBuilder builder, FieldInfo field) 
		   {
		   		AbstractBuilder.WriteTabs(builder);
				String fieldType = field.GetFieldType();
				// A field with no type gets "object" as its written type.
				if ( fieldType == null) fieldType = "object";
				builder.Append(field.GetModifier()+" "+fieldType+" "+field.GetName());
				builder.Append(";\r\n");
		   }

           /// <summary>
           /// Writes "public T name()" with a body that returns the backing field. T and the field
           /// come from the method's FieldInfo.
           /// </summary>
           public static void FormatGetMethodItem(StringBuilder builder, MethodInfo meth) {
				builder.Append("\r\n");
				AbstractBuilder.WriteTabs(builder);
				builder.Append("public "+meth.GetFieldInfo().GetFieldType()+" ");
				builder.Append(meth.GetName());
				builder.Append("()\r\n");
				AbstractBuilder.WriteTabs(builder);
				builder.Append("{\r\n");
				AbstractBuilder.PushTab();
				AbstractBuilder.WriteTabs(builder);
				builder.Append("return "+meth.GetFieldInfo().GetName());
				builder.Append(";\r\n");
				AbstractBuilder.PopTab();
				AbstractBuilder.WriteTabs(builder);
				builder.Append("}\r\n");
           }

           /// <summary>
           /// Writes "public void name(T param)" with a body that assigns param to the backing
           /// field.
           /// </summary>
           public static void FormatSetMethodItem(StringBuilder builder, MethodInfo meth) {
				builder.Append("\r\n");
				AbstractBuilder.WriteTabs(builder);
				builder.Append("public void ");
				builder.Append(meth.GetName());
				builder.Append("("+meth.GetFieldInfo().GetFieldType()+" ");
				builder.Append("param)\r\n");
				AbstractBuilder.WriteTabs(builder);
				builder.Append("{\r\n");
				AbstractBuilder.PushTab();
				AbstractBuilder.WriteTabs(builder);
				builder.Append(meth.GetFieldInfo().GetName()+" = param");
				builder.Append(";\r\n");
				AbstractBuilder.PopTab();
				AbstractBuilder.WriteTabs(builder);
				builder.Append("}\r\n");
           }

           /// <summary>
           /// Interface members get no modifier and no body, only a signature ending in a
           /// semicolon.
           /// </summary>
           public void FormatInterfaceGetMethod(StringBuilder builder, MethodInfo meth) {
				builder.Append("\r\n");
				AbstractBuilder.WriteTabs(builder);
				builder.Append(meth.GetFieldInfo().GetFieldType()+" ");
				builder.Append(meth.GetName());
				builder.Append("();\r\n");
           }

           public void FormatInterfaceSetMethod(StringBuilder builder, MethodInfo meth) {
				builder.Append("\r\n");
				AbstractBuilder.WriteTabs(builder);
				builder.Append("void ");
				builder.Append(meth.GetName());
				builder.Append("("+meth.GetFieldInfo().GetFieldType()+" ");
				builder.Append("param);\r\n");
           }

           /// <summary>
           /// Each attribute is written on its own line first. Then come a one-line getter and
           /// setter, named from the property's name with its first character upper-cased, so
           /// "price" gives getPrice and setPrice.
           /// </summary>
           public static void FormatPropertyItem(StringBuilder builder, PropertyInfo prop) {
				builder.Append("\r\n");
				if ( prop.GetAttributes().Count > 0 ) {
					 IEnumerator attrSets = prop.GetAttributes().GetEnumerator();
					 while (attrSets.MoveNext()) {
						 AttributeInfo attrSet = (AttributeInfo)attrSets.Current;
						 FormatAttributeItem(builder, attrSet);
					 }
				}
				AbstractBuilder.WriteTabs(builder);
				builder.Append("public "+prop.GetFieldInfo().GetFieldType()+" ");
				builder.Append("get" + StringUtil.UpperFirstChar(prop.GetName()) + "() { ");
                builder.Append("return " + prop.GetFieldInfo().GetName());
                builder.Append("; }\r\n");
                AbstractBuilder.WriteTabs(builder);
                builder.Append("public void set" + StringUtil.UpperFirstChar(prop.GetName()) + "(" + prop.GetFieldInfo().GetFieldType() + " value) { ");
                builder.Append( prop.GetFieldInfo().GetName() + " = value");
                builder.Append("; }\r\n");
           }
        } // class JavaBuilder
}// namespace beldato.dingo.builder
