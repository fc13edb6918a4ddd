/*
 * Stores an input file name in inherited inputFile and a schema attached later by setSchema;
 * getSchema returns null until then.
 */
using System;
using beldato.dingo.w3c;
using beldato.dingo.generator;

namespace beldato.dingo.generator {
     public class RootSchema : AbstractXSDRef {
	  
	  private schema xsd = null;

	  public RootSchema(String input) { 
	   		this.inputFile = input;
	  }

	   public void setSchema( schema xsd ) { 
	   		this.xsd = xsd;
	   }

	   public schema getSchema() { 
	   		return this.xsd;
	   }	   
     }
}
