using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace beldato.dingo.w3c {
	/// <summary>
	/// XmlSerializer classes for the elements of an XML Schema that the SchemaSerializer reads.
	/// Each class is named after the XSD element it maps; new XmlSerializer(typeof(schema), XSD)
	/// puts every element in the XML Schema namespace.
	/// </summary>
	public class schema {
		[XmlElement] public List<element> element = new List<element>();
		[XmlElement] public List<complexType> complexType = new List<complexType>();
		[XmlElement] public List<simpleType> simpleType = new List<simpleType>();
	}

	public class element {
		[XmlAttribute] public String name;
		[XmlAttribute] public String type;
		[XmlAttribute] public String @ref;
		[XmlAttribute] public String maxOccurs;
		public complexType complexType;
		public simpleType simpleType;
	}

	/* the particles and attributes of a complexType or of its extension */
	public class content {
		public explicitGroup sequence;
		public explicitGroup choice;
		public explicitGroup all;
		[XmlElement] public List<attribute> attribute = new List<attribute>();
	}

	public class complexType : content {
		[XmlAttribute] public String name;
		[XmlAttribute] public bool @abstract;
		public complexContent complexContent;
	}

	public class complexContent {
		public @extension @extension;
	}

	public class @extension : content {
		[XmlAttribute] public String @base;
	}

	/* sequence, choice or all: local elements and nested groups */
	public class explicitGroup {
		[XmlElement] public List<element> element = new List<element>();
		[XmlElement] public List<explicitGroup> sequence = new List<explicitGroup>();
		[XmlElement] public List<explicitGroup> choice = new List<explicitGroup>();
	}

	public class attribute {
		[XmlAttribute] public String name;
		[XmlAttribute] public String type;
		public simpleType simpleType;
	}

	public class simpleType {
		[XmlAttribute] public String name;
		public restriction restriction;
	}

	public class restriction {
		[XmlAttribute] public String @base;
		[XmlElement] public List<enumeration> enumeration = new List<enumeration>();
	}

	public class enumeration {
		[XmlAttribute] public String value;
	}
}
