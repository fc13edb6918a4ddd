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

		string dir;

		/* each test starts from the default settings */
		public JavaCompilerTests() {
			GeneratorDefaults.DEFAULT_NAMESPACE = "generated";
			GeneratorDefaults.DEFAULT_LICENSE = "";
			GeneratorDefaults.USE_INTERFACES = false;
			GeneratorDefaults.USE_ABSTRACT_CLASSES = false;
			GeneratorDefaults.ELEMENT_EXTEND_BASETYPE = false;
			TypeFactory.USING.Clear();
			EntityResolver.BUILDERS.Clear();
			AbstractBuilder.TABS = 0;
		}

		/* runs the compiler as Main does, in a fresh current folder, with outputPath as given */
		void Generate(string outputPath = "", Action<JavaCompiler> configure = null) {
			dir = Directory.CreateTempSubdirectory("dingo").FullName;
			Environment.CurrentDirectory = dir;
			File.WriteAllText("test.xsd", XSD);
			GeneratorDefaults.DEFAULT_OUTPUT = dir + outputPath + "/";
			JavaCompiler compiler = new JavaCompiler();
			if ( configure != null ) configure(compiler);
			compiler.Parse("test.xsd");
			compiler.close();
		}

		string Java(string name) {
			return File.ReadAllText(Path.Combine(dir, "generated", name + ".java"));
		}

		[Fact]
		public void WritesOneJavaFilePerClassAndEnum() {
			Generate();
			Assert.Equal(new[] { "Address.java", "Line.java", "Lines.java", "Order.java", "Status.java", "USAddress.java" },
				Directory.GetFiles(Path.Combine(dir, "generated")).Select(Path.GetFileName).Order());
			string order = Java("Order");
			Assert.StartsWith("package generated;", order);
			Assert.Contains("public class Order \r\n", order);
			Assert.Contains("public Order()", order);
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
			Assert.Contains("private USAddress shipTo;", order);
			Assert.Contains("private String note;", order);
			Assert.Contains("private Lines lines;", order);
			Assert.Contains("private Status[] status;", order);
			Assert.Contains("private String due;", order);
			Assert.Contains("private Unknown extra;", order);
			Assert.Contains("private java.math.BigDecimal total;", order);
			Assert.Contains("private Line[] line;", Java("Lines"));
			Assert.Contains("private java.math.BigInteger qty;", Java("Line"));
			Assert.Contains("private Object any;", Java("Line"));
			string us = Java("USAddress");
			Assert.Contains("public class USAddress extends Address\r\n", us);
			Assert.Contains("private int zip;", us);
			Assert.DoesNotContain("name", us);
			Assert.Contains("public enum Status\r\n{\r\n\tOPEN,\r\n\tDONE\r\n}", Java("Status"));
		}

		[Fact]
		public void PrintsTheUsageWithoutAFile() {
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			JavaCompiler.Main(new string[0]);
			Assert.Contains("Please provide a filename.", output.ToString());
		}
	}
}
