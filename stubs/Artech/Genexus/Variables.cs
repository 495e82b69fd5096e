// Stand-in for the host IDE's API: an object's variables.
using System;
using Artech.Common.Properties;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;

namespace Artech.Genexus.Common.Parts
{
	[System.Runtime.InteropServices.Guid("e4c4ade7-53f0-4a56-bdfd-843735b66f47")]
	public partial class VariablesPart : KBObjectPart
	{
		public Artech.Common.Collections.BaseCollection<Variable> Variables { get; } = new Artech.Common.Collections.BaseCollection<Variable>();
		public void Add(Variable variable) => Variables.Add(variable);
		public void Remove(Variable variable) => Variables.Remove(variable);
		public Variable GetVariable(string name) => Variables.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
	}
}

namespace Artech.Genexus.Common
{
	using Artech.Genexus.Common.Objects;

	public partial class Variable : PropertiesObject, IDataTypeHolder
	{
		public Variable(Artech.Genexus.Common.Parts.VariablesPart part) { }
		public Variable(string name, Artech.Genexus.Common.Parts.VariablesPart part) { Name = name; }
		public int Id { get; set; }
		public string Name { get; set; } = "";
		public string Description { get; set; } = "";
		public eDBType Type { get; set; } = eDBType.NUMERIC;
		public int Length { get; set; }
		public int Decimals { get; set; }
		public bool Signed { get; set; }
		public Attribute AttributeBasedOn { get; set; }
		public Domain DomainBasedOn { get; set; }
		public override string ToString() => Name;
	}
}

namespace Artech.Genexus.Common
{
	public enum eDBType
	{
		NUMERIC, CHARACTER, VARCHAR, LONGVARCHAR, DATE, DATETIME, BOOLEAN, BIT, BITMAP, BINARY, GUID, GX_SDT, GX_BUSCOMP, GX_BUSCOMP_LEVEL, GX_EXTERNAL_OBJECT, INT, TINYINT, Boolean, NONE, BLOB, GEOGRAPHY, GEOPOINT, GEOLINE, GEOPOLYGON, AUDIO, VIDEO, BITSTR, DOUBLE, IMAGE, GX_USRDEFTYP, GX_TYPE_UNDEFINED, UNKNOWN, GX_EF_VARCHAR, GX_EF_LONGVARCHAR, GX_EF_DATETIME, GX_EF_DATE, GX_EF_CHARACTER, GX_EF_BOOLEAN, GX_DOMAIN, LONGVARBINARY, EXTERNAL_OBJECT, DATATYPE_OBJECT, BINARYFILE, SMALLINT, BLOB_VARCHAR, BLOB_EXTERNAL, SIMPLE_GRID
	}
}
