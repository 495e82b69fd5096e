// Stand-in for the host IDE's API: one element of a pattern instance (or settings) tree, read from and written to XML. An
// attribute read as text has the type its specification declares (bool, int, or KBObject: the object its reference names);
// an attribute that holds a KB object is one value under two names: "x" gives the object, "xReference" its reference.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Specification;

namespace Artech.Packages.Patterns.Objects
{
	/// <summary>An element: its Type (the XML element name), its attributes and its children.</summary>
	public partial class PatternInstanceElement
	{
		/// <summary>The name of the attribute an element carries while it is being written (its events are held back), and its other names.</summary>
		public const string PatternInstanceElementIsSerializing = "PatternInstanceElementIsSerializing";
		public const string SerializingObjectPropertyName = PatternInstanceElementIsSerializing;
		public const string PATTERN_INSTANCE_ELEMENT_IS_SERIALIZING = PatternInstanceElementIsSerializing;

		/// <summary>An element named <paramref name="name"/> (its XML element name); its Type is the one the specification gives that name.</summary>
		public PatternInstanceElement(PatternInstancePart part, PatternInstanceElement parent, string name)
		{
			InstancePart = part; Parent = parent; Name = name; Type = part?.Specification?.TypeOf(parent, name) ?? name;
			Attributes = new PatternInstanceElementAttributes(this);
			Children = new PatternInstanceElementChildren(this);
		}
		public PatternInstancePart InstancePart { get; }
		/// <summary>The instance, or the settings, the element belongs to.</summary>
		public PatternBaseData Instance => InstancePart?.KBObject as PatternBaseData;
		public PatternInstanceElement Parent { get; internal set; }
		public string Type { get; }
		public PatternInstanceElementAttributes Attributes { get; }
		public PatternInstanceElementChildren Children { get; }
		public SpecificationType Specification => InstancePart?.Specification?.GetType(Type);
		public SpecificationType ElementType => Specification;
		public string Name { get; }
		public string InternalPath => Parent == null ? Name : Parent.InternalPath + "/" + Name + "[" + (Parent.Children.Where(c => c.Name == Name).ToList().IndexOf(this) + 1) + "]";
		public string Path => InternalPath;

		/// <summary>Sets the attributes to their defaults and adds the children the specification requires.</summary>
		public void Initialize()
		{
			var type = ElementType;
			if (type == null) return;
			foreach (var child in type.RequiredChildren)
				if (Children[child] == null) Children.AddNewElement(child);
		}

		public List<PatternInstanceElement> SelectElements(string xpath)
		{
			var map = new Dictionary<XmlNode, PatternInstanceElement>();
			var doc = new XmlDocument();
			doc.AppendChild(ToXml(doc, map));
			var result = new List<PatternInstanceElement>();
			foreach (XmlNode n in doc.DocumentElement.SelectNodes(xpath))
				if (map.TryGetValue(n, out var e)) result.Add(e);
			return result;
		}

		public PatternInstanceElement SelectSingleElement(string xpath) => SelectElements(xpath).FirstOrDefault();

		public PatternInstanceElement GetNextElement()
		{
			if (Parent == null) return null;
			var siblings = Parent.Children.ToList();
			var i = siblings.IndexOf(this);
			return i + 1 < siblings.Count ? siblings[i + 1] : null;
		}

		/// <summary>The element as XML; <paramref name="defaults"/> adds, in the settings' form, each declared attribute not set, with its default (empty where none is declared).</summary>
		public XmlElement ToXml(XmlDocument doc, Dictionary<XmlNode, PatternInstanceElement> map = null, bool defaults = false)
		{
			var x = doc.CreateElement(Name);
			map?.Add(x, this);
			foreach (var name in Attributes.Names)
			{
				var value = Attributes.GetRawValue(name);
				if (value is KBObject) value = new KBObjectReference((KBObject)value);
				if (value == null || value is PatternInstanceElementAttributes.Transient) continue;
				var text = value is bool b ? (b ? "True" : "False") : value.ToString();
				if (name == TextAttribute) x.AppendChild(doc.CreateCDataSection(text));
				else if (InstancePart?.AttributesAsElements == true) x.AppendChild(doc.CreateElement(name)).InnerText = text;
				else x.SetAttribute(name, text);
			}
			if (defaults && InstancePart?.AttributesAsElements == true)
				foreach (var a in ElementType.Attributes.Where(a => !a.IsText && Attributes.GetRawValue(a.Name) == null))
					x.AppendChild(doc.CreateElement(a.Name)).InnerText = a.DefaultValue?.ToString() ?? "";
			foreach (var child in Children)
				x.AppendChild(child.ToXml(doc, map, defaults));
			return x;
		}

		public void FromXml(XmlElement x)
		{
			foreach (XmlAttribute a in x.Attributes) Attributes.SetRaw(a.Name, a.Value);
			var content = string.Concat(x.ChildNodes.OfType<XmlCharacterData>().Where(n => n is XmlText || n is XmlCDataSection).Select(n => n.Value));
			if (content.Trim().Length > 0 && !(InstancePart?.AttributesAsElements == true && Parent != null && IsAttributeElement(x))) Attributes.SetRaw(TextAttribute, content);
			foreach (XmlNode n in x.ChildNodes)
				if (n is XmlElement c)
				{
					if (InstancePart?.AttributesAsElements == true && IsAttributeElement(c)) { Attributes.SetRaw(c.Name, c.InnerText); continue; }
					var child = new PatternInstanceElement(InstancePart, this, c.Name);
					Children.AddRaw(child);
					child.FromXml(c);
				}
		}

		/// <summary>The attribute the element's text (code in CDATA) is kept in: the one the specification marks Text="true", else "#text".</summary>
		string TextAttribute => ElementType?.Attributes.FirstOrDefault(a => a.IsText)?.Name ?? "#text";

		/// <summary>In the element form, an attribute is a child holding only text, or an empty child the specification names as an attribute.</summary>
		bool IsAttributeElement(XmlElement c) =>
			c.HasChildNodes ? c.ChildNodes.Cast<XmlNode>().All(n => n is XmlText || n is XmlCDataSection) : ElementType?.Attributes.Any(a => a.Name == c.Name) == true;

		public override string ToString() => Name;
	}

	/// <summary>The attributes of an element; an attribute not set gives the specification's default.</summary>
	public partial class PatternInstanceElementAttributes : Artech.Common.Properties.PropertiesObject, IEnumerable<string>
	{
		internal sealed class Transient { public object Value; }
		readonly PatternInstanceElement m_Element;
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
		readonly List<string> m_Order = new List<string>();
		public PatternInstanceElementAttributes(PatternInstanceElement element) { m_Element = element; }

		public IEnumerable<string> Names => m_Order.ToList();
		public override IEnumerable<string> PropertyNames => Names;
		internal object GetRawValue(string name) => m_Values.TryGetValue(name, out var v) ? v : null;
		internal void SetRaw(string name, object value) { name = Stored(name); if (!m_Values.ContainsKey(name)) m_Order.Add(name); m_Values[name] = value; }

		/// <summary>An attribute the specification declares as "x" is kept under that name when it is set as its reference, "xReference".</summary>
		string Stored(string name) =>
			name.EndsWith("Reference") && Declared(name) == null && Declared(name.Substring(0, name.Length - 9)) != null ? name.Substring(0, name.Length - 9) : name;

		public override bool IsPropertyDefault(string name) => !m_Values.ContainsKey(name) && !TryGetAliased(name, out _);

		public override object GetPropertyValue(string name)
		{
			if (m_Values.TryGetValue(name, out var v))
			{
				v = Typed(name, v is Transient t ? t.Value : v);
				return v is string s && s.Length > 0 && Model != null && Declared(name)?.Type == "KBObject" ? ObjectNamed(v) : v;
			}
			if (TryGetAliased(name, out v)) return v;
			return Typed(name, Declared(name)?.DefaultValue);
		}

		public override T GetPropertyValue<T>(string name)
		{
			var v = GetPropertyValue(name);
			if (typeof(T) == typeof(KBObjectReference) && v is string s) return (T)(object)KBObjectReference.Parse(s);
			if (v is KBObject o && typeof(T) == typeof(KBObjectReference)) return (T)(object)new KBObjectReference(o);
			return Artech.Common.Properties.PropertyValueConverter.Convert<T>(v);
		}

		public override void SetPropertyValue(string name, object value)
		{
			SetRaw(name, IsTransient(value) ? new Transient { Value = value } : value);
			m_Element.InstancePart?.OnChanged();
		}

		public override void SilentSetPropertyValue(string name, object value) => SetRaw(name, IsTransient(value) ? new Transient { Value = value } : value);

		public override void SilentResetProperty(string name) { name = Stored(name); m_Values.Remove(name); m_Order.Remove(name); }
		public override void ResetProperty(string name) { SilentResetProperty(name); m_Element.InstancePart?.OnChanged(); }

		/// <summary>The attribute as the element's specification declares it.</summary>
		SpecificationAttribute Declared(string name) => m_Element.ElementType?.Attributes.FirstOrDefault(a => a.Name == name);

		/// <summary>A value read as text, as the type its specification declares (bool, int).</summary>
		object Typed(string name, object value)
		{
			if (!(value is string s)) return value;
			var type = Declared(name)?.Type;
			if (type == "bool" && bool.TryParse(s, out var b)) return b;
			if (type == "int" && int.TryParse(s, out var i)) return i;
			return value;
		}

		/// <summary>The model the instance's references are read in.</summary>
		KBModel Model => m_Element.InstancePart?.KBObject?.Model;

		/// <summary>The object a value names in the model: the object itself, or the one its reference ("Type:Name") names.</summary>
		KBObject ObjectNamed(object value) =>
			value as KBObject ?? (value is KBObjectReference reference ? reference.GetKBObject(Model) : value is string s && s.Length > 0 && Model != null ? KBObjectReference.Parse(s).GetKBObject(Model) : null);

		/// <summary>The value of a KB object attribute set under its other name: "xReference" for "x", or "x" for "xReference".</summary>
		bool TryGetAliased(string name, out object value)
		{
			value = null;
			const string suffix = "Reference";
			if (name.EndsWith(suffix) && name.Length > suffix.Length)
			{
				if (!m_Values.TryGetValue(name.Substring(0, name.Length - suffix.Length), out var o) || !(o is KBObject || o is KBObjectReference || o is string s && s.Length > 0 && KBObjectReference.Parse(s).Name != s)) return false;
				value = o;
				return true;
			}
			if (!m_Values.TryGetValue(name + suffix, out var r)) return false;
			value = ObjectNamed(r);
			return value != null;
		}

		static bool IsTransient(object value) => value != null && !(value is string) && !(value is KBObjectReference) && !(value is KBObject) && !value.GetType().IsPrimitive && !value.GetType().IsEnum && !(value is Guid) && !(value is DateTime) && !(value is decimal);

		public IEnumerator<string> GetEnumerator() => Names.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>The children of an element, in order.</summary>
	public partial class PatternInstanceElementChildren : IEnumerable<PatternInstanceElement>
	{
		readonly PatternInstanceElement m_Element;
		readonly List<PatternInstanceElement> m_Children = new List<PatternInstanceElement>();
		public PatternInstanceElementChildren(PatternInstanceElement element) { m_Element = element; }

		public int Count => m_Children.Count;
		public PatternInstanceElement this[string name] => m_Children.FirstOrDefault(c => c.Name == name);

		internal void AddRaw(PatternInstanceElement child) { child.Parent = m_Element; m_Children.Add(child); }

		public PatternInstanceElement AddNewElement(string name)
		{
			var child = new PatternInstanceElement(m_Element.InstancePart, m_Element, name);
			m_Children.Add(child);
			child.Initialize();
			m_Element.InstancePart?.OnInitializeElement(child);
			m_Element.InstancePart?.OnChanged();
			return child;
		}

		public void Add(PatternInstanceElement child) { AddRaw(child); m_Element.InstancePart?.OnChanged(); }
		public void RemoveElement(PatternInstanceElement child) { m_Children.Remove(child); m_Element.InstancePart?.OnChanged(); }

		public IEnumerator<PatternInstanceElement> GetEnumerator() => m_Children.ToList().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
