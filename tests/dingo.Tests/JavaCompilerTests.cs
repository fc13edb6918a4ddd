/*
 * Runs the schema-to-Java generation end to end. Every setting is static and shared by
 * GeneratorDefaults, TypeFactory.USING, EntityResolver.BUILDERS and AbstractBuilder.TABS, so each
 * test works in this order: reset the settings, change them or configure the compiler, then call
 * Generate. Generate writes one fixed XSD into a new temporary current folder, runs
 * JavaCompiler.Parse and close, and the test then reads back the .java files. Tests that generate
 * twice read the second run's files, because each call makes and points at a new folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using beldato.dingo;
using beldato.dingo.builder;
using beldato.dingo.generator;
using beldato.dingo.reflection;
using beldato.dingo.types;
using Xunit;

/* the settings are statics and the program writes under the current folder: one test at a time */
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dingo.Tests {
	public class JavaCompilerTests {
		/// <summary>
		/// Each part tests one rule. note is a global built-in element that order reaches by ref.
		/// home is a global element of a named complex type. lines and line are anonymous nested
		/// types, and line is unbounded. Qty and date restrict built-ins, Status is an enumeration,
		/// Unknown is never declared, any has no type, and USAddress extends the abstract Address.
		/// </summary>
		const string XSD = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:t='urn:t' targetNamespace='urn:t'>
  <xs:element name='note' type='xs:string'/>
  <xs:element name='home' type='t:USAddress'/>
  <xs:element name='order'>
    <xs:complexType>
      <xs:sequence>
        <xs:element name='shipTo' type='t:USAddress'/>
        <xs:element ref='t:note'/>
        <xs:element name='lines'>
          <xs:complexType><xs:sequence>
            <xs:element name='line' maxOccurs='unbounded'>
              <xs:complexType><xs:choice>
                <xs:element name='qty' type='t:Qty'/>
                <xs:element name='any'/>
              </xs:choice></xs:complexType>
            </xs:element>
          </xs:sequence></xs:complexType>
        </xs:element>
        <xs:element name='status' type='t:Status' maxOccurs='3'/>
        <xs:element name='due' type='t:date'/>
        <xs:element name='extra' type='t:Unknown'/>
      </xs:sequence>
      <xs:attribute name='total' type='xs:decimal'/>
    </xs:complexType>
  </xs:element>
  <xs:complexType name='Address' abstract='true'>
    <xs:sequence><xs:element name='name' type='xs:string'/></xs:sequence>
  </xs:complexType>
  <xs:complexType name='USAddress'>
    <xs:complexContent><xs:extension base='t:Address'>
      <xs:sequence><xs:element name='zip' type='xs:int'/></xs:sequence>
    </xs:extension></xs:complexContent>
  </xs:complexType>
  <xs:simpleType name='date'><xs:restriction base='xs:string'/></xs:simpleType>
  <xs:simpleType name='Qty'><xs:restriction base='xs:positiveInteger'/></xs:simpleType>
  <xs:simpleType name='Status'>
    <xs:restriction base='xs:string'><xs:enumeration value='OPEN'/><xs:enumeration value='DONE'/></xs:restriction>
  </xs:simpleType>
</xs:schema>";

		/// <summary>
		/// The folder of the latest Generate call, which Java and AllJava read from.
		/// </summary>
		string dir;

		/* each test starts from the default settings */
		public JavaCompilerTests() {
			// xUnit builds a new instance for each test, so this constructor resets the statics
			// before every test. Without it, values set by an earlier test in the same process
			// would carry over.
			GeneratorDefaults.DEFAULT_NAMESPACE = "generated";
			GeneratorDefaults.DEFAULT_LICENSE = "";
			GeneratorDefaults.USE_INTERFACES = false;
			GeneratorDefaults.USE_ABSTRACT_CLASSES = false;
			GeneratorDefaults.ELEMENT_EXTEND_BASETYPE = false;
			// CreateTypeInfo copies USING into each new type, so a leftover namespace would show
			// up as an import in every file.
			TypeFactory.USING.Clear();
			EntityResolver.BUILDERS.Clear();
			AbstractBuilder.TABS = 0;
		}

		/* runs the compiler as Main does, in a fresh current folder, with outputPath as given */
		void Generate(string outputPath = "", Action<JavaCompiler> configure = null) {
			// Every call gets its own uniquely named folder, so a second Generate in one test
			// never reads files from the first.
			dir = Directory.CreateTempSubdirectory("dingo").FullName;
			// test.xsd is read from the current folder, and jingo.log is found there afterwards.
			Environment.CurrentDirectory = dir;
			File.WriteAllText("test.xsd", XSD);
			// With the default namespace and an empty outputPath, the files land in dir/generated.
			// With "/out" and namespace com.acme, they land in dir/out/com/acme.
			GeneratorDefaults.DEFAULT_OUTPUT = dir + outputPath + "/";
			JavaCompiler compiler = new JavaCompiler();
			// The configure callback runs before Parse, so flags and builders set on the compiler
			// apply to this run.
			if ( configure != null ) configure(compiler);
			compiler.Parse("test.xsd");
			compiler.close();
		}

		/// <summary>
		/// Only valid for runs with the default namespace and an empty output path.
		/// </summary>
		string Java(string name) {
			return File.ReadAllText(Path.Combine(dir, "generated", name + ".java"));
		}

		[Fact]
		public void WritesOneJavaFilePerClassAndEnum() {
			Generate();
			// date and Qty get no file, and neither do the elements note and home. Only named
			// complex types, anonymous element types and enumerations do.
			Assert.Equal(new[] { "Address.java", "Line.java", "Lines.java", "Order.java", "Status.java", "USAddress.java" },
				Directory.GetFiles(Path.Combine(dir, "generated")).Select(Path.GetFileName).Order());
			string order = Java("Order");
			Assert.StartsWith("package generated;", order);
			// With no base class, the header ends in a space before the line break.
			Assert.Contains("public class Order \r\n", order);
			Assert.Contains("public Order()", order);
			// The anonymous type of the element lines becomes the class Lines.
			Assert.Contains("public Lines getLines()", order);
			Assert.Contains("public void setLines(Lines param)", order);
			string log = File.ReadAllText(Path.Combine(dir, "jingo.log"));
			Assert.Contains("Start Time: ", log);
			Assert.Contains("Time to Parse Schema: ", log);
			Assert.Contains("Time to Generate Source: ", log);
		}

		[Fact]
		public void ResolvesFieldTypesByTheConversionRules() {
			Generate();
			string order = Java("Order");
			// The t: prefix is dropped, so the class name is used.
			Assert.Contains("private USAddress shipTo;", order);
			Assert.Contains("private String note;", order);
			Assert.Contains("private Lines lines;", order);
			// Both maxOccurs='3' and unbounded give an array.
			Assert.Contains("private Status[] status;", order);
			// The user type date restricts xs:string, so it becomes String, not the Calendar that
			// the built-in date maps to.
			Assert.Contains("private String due;", order);
			// An undeclared name is kept as written.
			Assert.Contains("private Unknown extra;", order);
			Assert.Contains("private java.math.BigDecimal total;", order);
			Assert.Contains("private Line[] line;", Java("Lines"));
			// Qty resolves through positiveInteger to BigInteger.
			Assert.Contains("private java.math.BigInteger qty;", Java("Line"));
			Assert.Contains("private Object any;", Java("Line"));
			string us = Java("USAddress");
			Assert.Contains("public class USAddress extends Address\r\n", us);
			Assert.Contains("private int zip;", us);
			// The inherited field name is not repeated in the subclass.
			Assert.DoesNotContain("name", us);
			// Values are tab-indented and comma-separated, with no comma after the last.
			Assert.Contains("public enum Status\r\n{\r\n\tOPEN,\r\n\tDONE\r\n}", Java("Status"));
		}

		[Fact]
		public void PrintsTheUsageWithoutAFile() {
			StringWriter output = new StringWriter();
			// Captures what Main prints.
			Console.SetOut(output);
			JavaCompiler.Main(new string[0]);
			Assert.Contains("Please provide a filename.", output.ToString());
		}

		string[] AllJava() {
			return Directory.GetFiles(Path.Combine(dir, "generated")).Select(File.ReadAllText).ToArray();
		}

		[Fact]
		public void NameSpaceAndOutputPathPlaceTheFiles() {
			// Each part of the namespace becomes a folder under the output path.
			GeneratorDefaults.DEFAULT_NAMESPACE = "com.acme";
			Generate("/out");
			Assert.StartsWith("package com.acme;", File.ReadAllText(Path.Combine(dir, "out/com/acme/Order.java")));
		}

		[Fact]
		public void LicenseHeadsEveryFile() {
			GeneratorDefaults.DEFAULT_LICENSE = "/* licence */\r\n";
			Generate();
			Assert.All(AllJava(), java => Assert.StartsWith("/* licence */\r\npackage generated;", java));
		}

		[Fact]
		public void UseJXBExtendImportsJavaUtilInEveryFile() {
			// Must come before Generate, since USING is copied into each type when it is created.
			TypeFactory.AddUsingNamespace("java.util.*");
			Generate();
			Assert.All(AllJava(), java => Assert.Contains("\r\nimport java.util.*;\r\n", java));
		}

		[Fact]
		public void UseInterfacesGivesAnInterfaceAndAnImplClass() {
			GeneratorDefaults.USE_INTERFACES = true;
			Generate();
			string us = Java("USAddress");
			// The interface keeps the extends clause of the schema and has accessor signatures
			// only, with no fields.
			Assert.Contains("public interface USAddress extends Address\r\n", us);
			Assert.Contains("\tint getZip();", us);
			Assert.DoesNotContain("private", us);
			string impl = Java("USAddressImpl");
			Assert.Contains("import generated.USAddress;", impl);
			// The Impl class extends the base type's Impl, implements its own interface and
			// imports it from the package.
			Assert.Contains("public class USAddressImpl extends AddressImpl implements USAddress\r\n", impl);
			Assert.Contains("private int zip;", impl);
			Assert.Contains("public USAddressImpl()", impl);
			// Fields of other classes are still typed by the interface.
			Assert.Contains("private USAddress shipTo;", Java("OrderImpl"));
		}

		[Fact]
		public void UseAbstractClassMakesTheAbstractComplexTypeAbstract() {
			GeneratorDefaults.USE_ABSTRACT_CLASSES = true;
			Generate();
			Assert.Contains("public abstract class Address \r\n", Java("Address"));
			Assert.Contains("public class USAddress extends Address", Java("USAddress"));
			// USE_ABSTRACT_CLASSES stays true for this second run. The abstract complex type
			// becomes a plain interface, and its Impl class is abstract.
			GeneratorDefaults.USE_INTERFACES = true;
			Generate();
			Assert.Contains("public interface Address \r\n", Java("Address"));
			Assert.Contains("public abstract class AddressImpl  implements Address\r\n", Java("AddressImpl"));
		}

		[Fact]
		public void ElementExtendBaseTypeGivesTheElementAClassOfItsType() {
			// The element home gets a class extending its named type, with no fields of its own.
			// The element note, being of a built-in type, gets no class.
			GeneratorDefaults.ELEMENT_EXTEND_BASETYPE = true;
			Generate();
			Assert.Contains("public class Home extends USAddress\r\n", Java("Home"));
			Assert.DoesNotContain("private", Java("Home"));
			Assert.False(File.Exists(Path.Combine(dir, "generated", "Note.java")));
			GeneratorDefaults.USE_INTERFACES = true;
			Generate();
			Assert.Contains("public class Home extends USAddressImpl\r\n", Java("Home"));
		}

		[Fact]
		public void APropertyIsWrittenAsAnnotatedJavaAccessors() {
			// Built by hand and formatted directly. The attribute becomes an annotation with empty
			// parentheses above the getter, and the setter's parameter is named value.
			PropertyInfo prop = new PropertyInfo(new TypeInfo("Order", "generated"), "total", new FieldInfo("total", "int"));
			prop.CreateAttributeInfo("Deprecated");
			StringBuilder builder = new StringBuilder();
			JavaBuilder.FormatPropertyItem(builder, prop);
			Assert.Equal("\r\n@Deprecated()\r\npublic int getTotal() { return total; }\r\npublic void setTotal(int value) { total = value; }\r\n", builder.ToString());
		}

		/* a user's plug-in builder */
		public class SupportBuilder : DelegatingBuilder {
			/// <summary>
			/// The depth handed in through SetTabs, which Write indents with.
			/// </summary>
			int tabs;
			public void SetTabs(int tabs) { this.tabs = tabs; }
			public void GenerateField(TypeInfo type, StringBuilder builder) { Write(builder, "int fromBuilder;"); }
			public void GenerateProperty(TypeInfo type, StringBuilder builder) { }
			public void GenerateMethod(TypeInfo type, StringBuilder builder) { Write(builder, "void methodsFromBuilder() {}"); }
			/// <summary>
			/// The type's name goes into the method name, so the test can see which class each call
			/// was for.
			/// </summary>
			public void GenerateSupportingMethods(TypeInfo type, StringBuilder builder) { Write(builder, "void support" + type.GetName() + "() {}"); }
			void Write(StringBuilder builder, string line) { builder.Append('\t', tabs).Append(line + "\r\n"); }
		}

		[Fact]
		public void TheBuilderOfTheBaseClassWritesWhatIsDelegated() {
			/* as Main registers the builder named for systemType Address */
			Type type = EntityResolver.FindType(typeof(SupportBuilder).FullName);
			// FindType finds this nested class in the already loaded test assembly under its '+'
			// full name. It is built with its parameterless constructor and registered under
			// "Address".
			EntityResolver.RegisterBuilder("Address", type.GetConstructor(new Type[]{}).Invoke(null));
			// ConfigBuilder runs after the flags are set and before Parse.
			Generate("", compiler => { compiler.DELEGATE = true; compiler.DELEGATEFIELD = true; compiler.ConfigBuilder(); });
			string us = Java("USAddress");
			Assert.Contains("\tvoid supportUSAddress() {}", us);
			// With field delegation, the builder's field replaces zip, but the accessors of zip
			// are still written.
			Assert.Contains("\tint fromBuilder;", us);
			Assert.DoesNotContain("private int zip;", us);
			Assert.Contains("public int getZip()", us);
			// Only types extending Address get the builder's output, not Address itself.
			Assert.DoesNotContain("support", Java("Address"));
			// With method delegation, the builder's methods replace the accessors and the field
			// stays.
			Generate("", compiler => { compiler.DELEGATE = true; compiler.DELEGATEMETHOD = true; compiler.ConfigBuilder(); });
			us = Java("USAddress");
			Assert.Contains("\tvoid methodsFromBuilder() {}", us);
			Assert.Contains("private int zip;", us);
			Assert.DoesNotContain("getZip", us);
		}

		[Fact]
		public void FindTypeLooksInTheProgramsFolderOnlyWithAutoLoad() {
			string name = "System.Security.Cryptography.ProtectedData";
			ConfigConstants.AUTOLOAD_ASSEMBLIES = false;
			// The assembly is not loaded yet, so the lookup fails while autoload is off.
			Assert.Null(EntityResolver.FindType(name));
			ConfigConstants.AUTOLOAD_ASSEMBLIES = true;
			// The failed scan registers every .dll in the program's folder, so the next call finds
			// the type at once in the loaded assemblies.
			Assert.Null(EntityResolver.FindType("no.such.Builder"));
			Assert.NotNull(EntityResolver.FindType(name));
		}
	}
}
