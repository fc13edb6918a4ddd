using System;
using System.Collections;
using System.Reflection;
using beldato.dingo.generator;

namespace beldato.dingo.types {
    /// <summary>
    /// RelationalTypeInfo is not used yet in the code gen. It is just
    /// an idea that more meta info might be needed as opposed to the
    /// type informations. Using a xsd as an abstraction model, there
    /// could be additionals required to get more details about the
    /// meta model.
    /// </summary>
    public class RelationalTypeInfo {

	   internal String NAME = null;
	   internal TypeInfo BASETYPE = null;
	   internal ArrayList COLUMNS = new ArrayList();

	  public RelationalTypeInfo(TypeInfo type, String name) { 
	   		this.BASETYPE = type;
	   		this.NAME = name;
	  }   

	   public void addColumn(ColumnInfo col) {
	   		this.COLUMNS.Add(col);
	   }
	   public ArrayList getColumns() { 
	   		// The live list is returned, so changes made by the caller affect this instance.
	   		return this.COLUMNS;
	   }
	   public String getName() { 
	   		return this.NAME;
	   }

	   public TypeInfo getBaseType() { 
	   		return this.BASETYPE;
	   }
	   
	   public void setName( String val) {
	   		this.NAME = val;
	   }
	   
	   public void setBaseType( TypeInfo type ) {
	   		this.BASETYPE = type;
	   }
	   
		/* 
		 * This method create a column info then add it to the list. The method will
		 * return the ColumnInfo just created
		 */
		 public ColumnInfo createColumn(String colName, String sqlType, bool notNull, bool isPrimaryKey, bool isForeignKey, String defaultVal) {
		 	// The column is added and then returned so the caller can keep adjusting it. Duplicate
		 	// names are not checked.
		 	ColumnInfo col = new ColumnInfo();
		 	col.setName(colName);
		 	col.setSqlType(sqlType);
		 	col.setNotNull(notNull);
		 	col.setIsPrimaryKey(isPrimaryKey);
		 	col.setIsForeignKey(isForeignKey);
		 	col.setDefaultValue(defaultVal);
		 	this.COLUMNS.Add(col);
		 	return col;	
		 }
	}
}
