/*
 * Holds the description of one table column: its name, SQL type, not-null, primary-key and
 * foreign-key flags and default value. There are no getters, only internal fields that each setter
 * overwrites. Nothing checks the values or how the flags combine, so a column can be marked both
 * primary and foreign key.
 */
using System;

namespace beldato.dingo.types {
    /// <summary>
    /// Purpos: ColumnInfo represents a column of a RelationalTypeInfo
    /// </summary>
    public class ColumnInfo {
	   internal String NAME = null;
	   internal String SQLTYPE = null;
	   internal bool NOTNULL = false;
	   internal bool PRIMARYKEY = false;
	   internal bool FOREIGNKEY = false;
	   internal String DEFAULTVALUE = null;

	   public void setName(String val) { 
	   		this.NAME = val;
	   }

	   public void setSqlType(String val) { 
	   		this.SQLTYPE = val;
	   }

	   public void setNotNull(bool val) { 
	   		this.NOTNULL = val;
	   }

	   public void setIsPrimaryKey(bool val) { 
	   		this.PRIMARYKEY = val;
	   }

	   public void setIsForeignKey(bool val) { 
	   		this.FOREIGNKEY = val;
	   }

	   public void setDefaultValue(String val) { 
	   		this.DEFAULTVALUE = val;
	   }
    }
}
