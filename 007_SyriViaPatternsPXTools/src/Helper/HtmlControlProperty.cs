/*
 * Holds one control property as an immutable name, value kind and string value, whose readonly
 * fields can be set only through the constructor.
 */
using System;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class HtmlControlProperty
	{
		public enum ValueType { String , Integer , Object , ObjList , ObjXml , Param , SDTMember , SDTColMember , Condition , Instantiated }
		public readonly string Name;
		public readonly ValueType Type;
		public readonly string Value;
		public HtmlControlProperty( string name , ValueType type , string value)
		{
			Name = name;
			Type = type;
			Value = value;
		}
	}
}
