/*
 * Deserializes an XML Schema file into the w3c classes and turns its named complex types, the
 * inline complex types of its elements and its enumerated simple types into TypeInfo models, each
 * added to TYPES by Create as it is made. Field types come from JavaType, which checks the
 * schema's own types before the built-in mappings of ConversionUtil. The GeneratorDefaults flags
 * are read during conversion, so they must be set before Parse.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using beldato.dingo.w3c;
using beldato.dingo.types;

namespace beldato.dingo.generator {
	/// <summary>
	/// SchemaSerializer reads an XML Schema into the w3c classes and converts
	/// its types into the TypeInfo models that the builders write.
	/// </summary>
	public class SchemaSerializer : IModelReader {
		public StreamWriter LOG = null;
		internal schema XSD = null;
		internal ArrayList TYPES = new ArrayList();

		public ArrayList Parse(String file) {
			RootSchema root = new RootSchema(file);
			XmlSerializer reader = new XmlSerializer(typeof(schema), "http://www.w3.org/2001/XMLSchema");
			StreamReader input = new StreamReader(file);
			root.setSchema((schema)reader.Deserialize(input));
			input.Close();
			XSD = root.getSchema();
			// A new list on every call, so GetConvertedTypes returns only the types of the latest
			// Parse.
			TYPES = new ArrayList();

			foreach (complexType ct in XSD.complexType) {
				ConvertClass(ct.name, ct);
			}
			foreach (element e in XSD.element) {
				if ( e.complexType != null ) {
					ConvertClass(e.name, e.complexType);
				}else if ( GeneratorDefaults.ELEMENT_EXTEND_BASETYPE && e.type != null && XSD.complexType.Exists(ct => ct.name == Local(e.type)) ) {
					/* the element is a class that extends the class of its type */
					TypeInfo type = Create(e.name);
					// Element "myCar" of type "tns:car" yields a class MyCar with no fields whose
					// base is Car, or CarImpl with USE_INTERFACES.
					type.BASECLASS = StringUtil.UpperFirstChar(Local(e.type)) + (GeneratorDefaults.USE_INTERFACES ? "Impl" : "");
				}
			}
			foreach (simpleType st in XSD.simpleType) {
				if ( IsEnum(st) ) {
					TypeInfo type = Create(st.name);
					type.isEnum = true;
					foreach (enumeration en in st.restriction.enumeration) {
						// Each enumeration value becomes a field named by that value and typed
						// with the enum's own name.
						type.GetFields().Add(new FieldInfo(en.value, type.GetName()));
					}
				}
			}
			foreach (TypeInfo type in TYPES) {
				LOG.Write("Converted type: " + type.GetNamespace() + "." + type.GetName() + type.getSuffix() + "\r\n");
			}
			return TYPES;
		}

		public ArrayList GetConvertedTypes() {
			return TYPES;
		}

		internal TypeInfo Create(String name) {
			TypeInfo type = TypeFactory.CreateTypeInfo(StringUtil.UpperFirstChar(name));
			TYPES.Add(type);
			return type;
		}

		/*
		 * A named complexType or an element's anonymous complexType is a class; with
		 * USE_INTERFACES an interface of that name and a class XImpl that implements it.
		 */
		internal void ConvertClass(String name, complexType ct) {
			// The class is created before its fields are gathered, so the classes made for nested
			// anonymous complexTypes follow it in TYPES.
			TypeInfo type = Create(name);
			ArrayList fields = new ArrayList();
			AddFields(fields, ct);
			if ( ct.complexContent != null && ct.complexContent.@extension != null ) {
				type.BASECLASS = StringUtil.UpperFirstChar(Local(ct.complexContent.@extension.@base));
				AddFields(fields, ct.complexContent.@extension);
			}
			type.isAbstract = ct.@abstract && GeneratorDefaults.USE_ABSTRACT_CLASSES;
			if ( GeneratorDefaults.USE_INTERFACES ) {
				TypeInfo inter = Create(name);
				inter.isInterface = true;
				// The interface takes the base name before Impl is appended: for car extending
				// vehicle, interface Car extends Vehicle while class CarImpl extends VehicleImpl.
				inter.BASECLASS = type.BASECLASS;
				AddMethods(inter, fields);
				type.SUFFIX = "Impl";
				type.GetInterfaces().Add(inter);
				// Without the HasParent check, null plus "Impl" would give a class with no base
				// the base Impl.
				if ( type.HasParent() ) type.BASECLASS += "Impl";
			}
			type.GetFields().AddRange(fields);
			AddMethods(type, fields);
		}

		/* the local elements and the attributes are the fields */
		internal void AddFields(ArrayList fields, content c) {
			AddFields(fields, c.sequence);
			AddFields(fields, c.choice);
			AddFields(fields, c.all);
			foreach (attribute a in c.attribute) {
				// An attribute with neither an inline simpleType nor a type attribute becomes
				// Object.
				fields.Add(new FieldInfo(a.name, a.simpleType != null ? SimpleJavaType(a.simpleType) : JavaType(a.type)));
			}
		}

		internal void AddFields(ArrayList fields, explicitGroup group) {
			if ( group == null ) return;
			foreach (element e in group.element) {
				String name = e.@ref != null ? Local(e.@ref) : e.name;
				// A ref takes its type from the top-level element of that name; when none exists,
				// the field's type is the referenced name itself.
				element decl = e.@ref != null ? XSD.element.Find(top => top.name == name) : e;
				String type = decl != null ? ElementType(decl) : name;
				if ( e.complexType != null ) ConvertClass(e.name, e.complexType);
				// maxOccurs "unbounded" or a number above 1 makes an array: maxOccurs="5" on a
				// string element gives "String[]"; a missing maxOccurs stays scalar.
				if ( e.maxOccurs == "unbounded" || (e.maxOccurs != null && int.Parse(e.maxOccurs) > 1) ) type += "[]";
				fields.Add(new FieldInfo(name, type));
			}
			foreach (explicitGroup nested in group.sequence) AddFields(fields, nested);
			foreach (explicitGroup nested in group.choice) AddFields(fields, nested);
		}

		internal static void AddMethods(TypeInfo type, ArrayList fields) {
			foreach (FieldInfo field in fields) {
				String name = StringUtil.UpperFirstChar(field.GetName());
				// A field "color" yields the methods getColor and setColor, both carrying that
				// field.
				type.GetMethods().Add(new MethodInfo(type, "get" + name, field, null, true, false));
				type.GetMethods().Add(new MethodInfo(type, "set" + name, field, null, false, true));
			}
		}

		internal String ElementType(element e) {
			if ( e.complexType != null ) return StringUtil.UpperFirstChar(e.name);
			if ( e.simpleType != null ) return SimpleJavaType(e.simpleType);
			return JavaType(e.type);
		}

		/* a type of the schema resolves before the built-in types; no type at all is Object */
		internal String JavaType(String qname) {
			if ( qname == null ) return "Object";
			String name = Local(qname);
			if ( XSD.complexType.Exists(ct => ct.name == name) ) return StringUtil.UpperFirstChar(name);
			simpleType st = XSD.simpleType.Find(s => s.name == name);
			// A simpleType restricting xs:token without enumerations resolves through its base to
			// String, while one with enumerations keeps its own capitalised name; xs:unsignedInt
			// maps to long.
			if ( st != null ) return IsEnum(st) ? StringUtil.UpperFirstChar(name) : SimpleJavaType(st);
			return ConversionUtil.ToLanguageType(name);
		}

		internal String SimpleJavaType(simpleType st) {
			return JavaType(st.restriction != null ? st.restriction.@base : null);
		}

		internal static bool IsEnum(simpleType st) {
			return st.restriction != null && st.restriction.enumeration.Count > 0;
		}

		/* a QName loses its prefix */
		internal static String Local(String qname) {
			// With no colon IndexOf gives -1, so the start is 0 and the name comes back whole:
			// "xs:date" gives "date", "date" stays "date".
			return qname.Substring(qname.IndexOf(':') + 1);
		}
	}
}
