using System;
using System.IO;
using System.Collections;
using System.Configuration;
using System.Text;
using beldato.dingo;
using beldato.dingo.generator;
using beldato.dingo.builder;
using beldato.dingo.reflection;
using beldato.dingo.types;

namespace beldato.dingo {
	/// <summary>
	/// JavaCompiler is the default main class for the tool. This is the main
	/// class that controls the reading of the schema, calling reflection API
	/// to read a class, calling the serializer to output a class.
	/// </summary>
	public class JavaCompiler {
		
		
		internal Builder TBUILDER = null;
		internal SchemaSerializer SERIALIZER = null;
		internal StringBuilder SB = null;
		internal StreamWriter LOG = null;
		internal String LOG_FILE_NAME = "jingo.log";
		public string DEFAULT_BUILDER = "beldato.dingo.builder.JavaBuilder";
		
		internal long START_PARSE = 0;
		internal long END_PARSE = 0;
		internal long START_WRITE, END_WRITE;
		
		internal bool DELEGATE = false;
		
		internal bool DELEGATEMETHOD = false;
		internal bool DELEGATEPROP = false;
		internal bool DELEGATEFIELD = false;
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public JavaCompiler() {
			init();			
		}
		
		/// <summary>
		/// Constructor that allow the user to specify the name of the builder to build the 
		/// type with. 
		/// </summary>
		/// <param name=builder>the name of the builder to use to build the type</param>
		public JavaCompiler(string builder) {
			DEFAULT_BUILDER = builder;
			init();
		}
				
		public void init() {
			
			ConversionUtil.LANGUAGE_TYPE = 2;
			// Passing false overwrites jingo.log on every run.
			LOG = new StreamWriter(LOG_FILE_NAME, false);
			
			LOG.Write("Start Time: "+DateTime.Now.ToLongTimeString()+"\r\n" );
			Type builderType = EntityResolver.FindType(DEFAULT_BUILDER);
			// DEFAULT_BUILDER must name a type with a public parameterless constructor that
			// implements Builder; otherwise the cast throws.
			TBUILDER = (Builder)builderType.GetConstructor(new Type[]{} ).Invoke(null);
			SB = new StringBuilder();

			SERIALIZER = new SchemaSerializer();
			// The serializer and the resolver write to this same log, so close() must come after
			// all parsing.
			SERIALIZER.LOG = LOG;
			EntityResolver.LOG = LOG;
			
		}

		public void ConfigBuilder() {
			if (DELEGATE) {
				// Flags apply only if some systemType was listed and the builder accepts them.
				// Otherwise the builder keeps its own defaults.
				if ( TBUILDER is TypeBuilder ) {
					((TypeBuilder)TBUILDER).SetDelegateMethod(DELEGATEMETHOD);
					((TypeBuilder)TBUILDER).SetDelegateProperty(DELEGATEPROP);
					((TypeBuilder)TBUILDER).SetDelegateField(DELEGATEFIELD);
				}
			}
		}
		
		public IModelReader GetModelReader() { 
			return SERIALIZER;
		}

		public ArrayList GetTypeList() { 
			return SERIALIZER.GetConvertedTypes();
		}
		
				
		/// <summary>
		/// This parse the xsd file specified. It calls the schema serializer
		/// to convert the xsd into an internal reference model. After it has
		/// the internal model, it calls TypeBuilder to convert the model
		/// into class informations and associate model elements (xsd elements)
		/// to the class info. Then it calls the builder to do the actual source
		/// generation.
		/// </summary>
		/// <param name=file>name of the xsd file to parse</param>
		public void Parse(String file) {
			START_PARSE = DateTime.Now.Ticks;
			ArrayList types = SERIALIZER.Parse(file);
			END_PARSE = DateTime.Now.Ticks;
			
			System.IO.Directory.CreateDirectory(GeneratorDefaults.DEFAULT_OUTPUT+GeneratorDefaults.DEFAULT_NAMESPACE.Replace(".","/"));
			// Directory creation counts toward write time, not parse time. Ticks are 100 ns each,
			// so 25,000,000 ticks is logged as 2500 ms.
			START_WRITE = END_PARSE;
			IEnumerator classes = types.GetEnumerator();
			
			while ( classes.MoveNext()) {				
				TypeInfo type = (TypeInfo)classes.Current;
				TBUILDER.GenerateSource(type,SB);
				String save = GeneratorDefaults.DEFAULT_OUTPUT;
				// Namespace "a.b", name "Order" and suffix "Impl" give DEFAULT_OUTPUT +
				// "a/b/OrderImpl" followed by the Java extension.
				save += type.GetNamespace().Replace(".","/")+"/";
				save += type.GetName();
				if ( type.getSuffix() != null ) save += type.getSuffix();
				save += GeneratorDefaults.DEFAULT_JAVA_FILE_EXTENSION;
				TBUILDER.SaveSource(save);
				// SB is shared by every type, so it must be emptied after each save or the next
				// file would also contain this one.
				this.Reset();
			}
			END_WRITE = DateTime.Now.Ticks;
		}
		
		internal void Reset() {
			SB.Length  = 0;
		}

		public void close() {
			
			LOG.Write("Time to Parse Schema: "+(END_PARSE-START_PARSE)/TimeSpan.TicksPerMillisecond+" ms\r\n");
			LOG.Write("Time to Generate Source: "+(END_WRITE-START_WRITE)/TimeSpan.TicksPerMillisecond+" ms\r\n");
			LOG.Write("End Time: "+DateTime.Now.ToLongTimeString()+"\r\n");
			LOG.Close();
			SERIALIZER = null;
		}
		public static void Main(string[] args) {
			
			if (args != null && args.Length > 0 ) {
				JavaCompiler compiler = new JavaCompiler();

				try {
					// GetValue throws when a key is missing, which skips every setting after it.
					// Parsing still runs with what was already set.
					AppSettingsReader config = new AppSettingsReader();
					String nSpace = (String)config.GetValue("nameSpace",typeof(string));
					if ( nSpace != null && nSpace.Trim().Length > 0 ) {
						GeneratorDefaults.DEFAULT_NAMESPACE = nSpace;
					}
					GeneratorDefaults.USE_INTERFACES = (bool)config.GetValue("useInterfaces",typeof(bool ));
					GeneratorDefaults.USE_ABSTRACT_CLASSES = (bool)config.GetValue("useAbstractClass",typeof(bool));
					GeneratorDefaults.ELEMENT_EXTEND_BASETYPE = (bool)config.GetValue("elementExtendBaseType",typeof(bool));
					GeneratorDefaults.USE_JXB_EXTEND = (bool)config.GetValue("useJXBExtend",typeof(bool));
					if ( GeneratorDefaults.USE_JXB_EXTEND ) TypeFactory.AddUsingNamespace("java.util.*");
					GeneratorDefaults.SUPPORT_XML_SERIALIZER = (bool)config.GetValue("supportXmlSerializer",typeof(bool));
					ConfigConstants.AUTOLOAD_ASSEMBLIES = (bool)config.GetValue("autoLoad",typeof(bool));
					String licenseFile = (String)config.GetValue("licenseFile",typeof(String ));
					if ( licenseFile != null && licenseFile.Trim().Length > 0 ) {
						StreamReader lic = new StreamReader(licenseFile);
						GeneratorDefaults.DEFAULT_LICENSE = lic.ReadToEnd();
						lic.Close();
					}
					String path = (String)config.GetValue("outputPath",typeof(string));
					if ( path != null ) {
						path = path.Replace("\\","/");
						// A path without a drive prefix is taken as relative to the current
						// directory.
						if (path.IndexOf(":\\")==-1 && path.IndexOf(":/")==-1) {
							path = Environment.CurrentDirectory.Replace("\\","/") + path;
						}
						// File paths are built by plain concatenation in Parse, so the trailing
						// slash is required.
						if (!path.EndsWith("/")) path += "/";
						GeneratorDefaults.DEFAULT_OUTPUT = path;
						if ( path != null && path.Trim().Length > 0 ) System.IO.Directory.CreateDirectory(GeneratorDefaults.DEFAULT_OUTPUT);
					}
					String assemblies = (String)config.GetValue("assembly",typeof(string));
					if ( assemblies!=null && assemblies.Trim().Length>0 ) {
						char[] breaker = {','};
						// The names are not trimmed: "a, b" registers " b".
						String[] names = assemblies.Split(breaker);
						for(int i=0; i < names.Length ; i++) {
							EntityResolver.RegisterAssembly(names[i]);
						}
					}
					String systemTypes = (String)config.GetValue("systemType",typeof(string));
					if ( systemTypes != null && systemTypes.Trim().Length>0 ) {
						char[] breaker = {','};
						String[] names = systemTypes.Split(breaker);
						for(int i=0; i < names.Length ; i++) {
							// Delegation turns on once any name is listed, even if that builder
							// then fails to load.
							compiler.DELEGATE = true;
							try {
							   // Each listed name is itself a settings key whose value is the
							   // builder type. The builder is registered under that name, which
							   // must equal the base class or full interface name that the builder
							   // looks up.
							   String type = (String)config.GetValue(names[i],typeof(string));
							   Type builderType = EntityResolver.FindType(type);
							   if ( builderType != null ) {
								  Object builder = builderType.GetConstructor( new Type[]{}).Invoke(null);
								  EntityResolver.RegisterBuilder( names[i], builder);
							   }else {
							   	Console.WriteLine("could not create an instance of the builder "+ type);
							   }
							}catch (Exception e) {
								Console.WriteLine(e.StackTrace);
							}
						}
					}
					if (compiler.DELEGATE) {
						compiler.DELEGATEFIELD = (bool)config.GetValue("delegateFields",typeof(bool));
						compiler.DELEGATEMETHOD = (bool)config.GetValue("delegateMethods",typeof(bool));
						compiler.DELEGATEPROP = (bool)config.GetValue("delegateProps",typeof(bool));
					}
					compiler.ConfigBuilder();
				}catch(Exception e) {
					Console.WriteLine(e.StackTrace);
				}
				/* now we parse the schema */
				compiler.Parse(args[0]);
				/* close it for GC to handle */
				compiler.close();
			}else {
				Console.WriteLine("Please provide a filename.");
				Console.WriteLine("Example: dingo ipo.xsd");
			}
		}
	}
		
}
