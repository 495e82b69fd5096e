// The host's part: reads the knowledge base from KB.xml and writes it back.
// <KB> holds one element per object, named by its type (Transaction, WebPanel, Procedure, Domain, Attribute, SDT, Folder,
// KBCategory, Group, Theme, PatternInstance, ...):
// - Name, Description, Folder, Parent (Type:Name; an object whose parent is a pattern instance is one it generated) and
//   Categories (KBCategory names, separated by ',') as attributes;
// - Property children (Name, Value): "true"/"false" are kept as booleans and whole numbers as numbers, as the host types them;
//   a web panel and a transaction have GenerateObject true unless a Property says otherwise;
// - the parts: Rules, Events, Conditions, Source and WebForm text; any other part with data of its own as a Part element
//   (Type: the part type's Guid) holding that data in base64, as the part's own serialization writes it;
// - a transaction's Level elements with their Attribute children (Key, IsDescription, Inferred, ForeignKey);
// - an SDT's Collection attribute and its Item children (Name; Type: a basic type, domain, attribute or SDT; Collection);
// - a Group (subtype group): its Subtype children (Name, SuperType), attributes declared there as subtypes of others;
// - a pattern instance's or settings' element tree as its one child element.
// Property children of <KB> itself are the model's properties (Theme: the model's theme).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Services;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Attribute = Artech.Genexus.Common.Objects.Attribute;
using SDTItem = Artech.Genexus.Common.Parts.SDT.SDTItem;

namespace PXToolsHost
{
	public static class KBFile
	{
		public static KBModel Load(string file)
		{
			var doc = new XmlDocument();
			doc.Load(file);
			var model = new KBModel();
			model.KB.Location = System.IO.Path.GetFullPath(file);
			var parents = new List<Tuple<KBObject, string>>();
			var references = new List<Action>();
			GenexusBLServices.UserControlsManager.ControlDefinitionCollection.Clear();
			foreach (XmlElement x in doc.DocumentElement.ChildNodes.OfType<XmlElement>().OrderBy(e => e.Name == "Group" ? 1 : e.Name == "Transaction" ? 2 : e.Name == "PatternInstance" || e.Name == "PatternSettings" ? 3 : 0))
			{
				if (x.Name == "UserControl") { LoadUserControl(x); continue; }
				if (x.Name == "Property") { model.SetPropertyValue(x.GetAttribute("Name"), Typed(x.GetAttribute("Value"))); continue; }
				var obj = Create(model, x);
				obj.Name = x.GetAttribute("Name");
				obj.Description = x.HasAttribute("Description") ? x.GetAttribute("Description") : obj.Name;
				foreach (XmlElement p in x.SelectNodes("Property"))
					obj.SetPropertyValue(p.GetAttribute("Name"), Typed(p.GetAttribute("Value")));
				if (obj is Attribute att) LoadAttribute(att, x);
				if (obj is Domain dom) LoadAttribute(dom, x);
				if (x.HasAttribute("Module")) obj.Module = Module.Get(model, x.GetAttribute("Module")) ?? new Module(model) { Name = x.GetAttribute("Module") };
				foreach (var part in obj.Parts.OfType<SourcePart>())
					if (x.SelectSingleNode(PartName(part)) is XmlElement s) part.Source = s.InnerText;
				if (obj.Parts.Get<WebFormPart>() is WebFormPart form && x.SelectSingleNode("WebForm") is XmlElement f) form.EditableContent = f.InnerText;
				foreach (XmlElement d in x.SelectNodes("Part"))
					obj.Parts.Get(new Guid(d.GetAttribute("Type"))).Data = Convert.FromBase64String(d.InnerText);
				if (obj is SDT sdt) references.Add(() => LoadSDT(model, sdt, x));
				if (obj is Group group) LoadGroup(model, group, x, references);
				if (x.HasAttribute("Categories"))
					references.Add(() => { foreach (var c in x.GetAttribute("Categories").Split(',')) obj.AddCategory(KBCategory.Get(model, c.Trim()) ?? throw new ApplicationException("No category " + c)); });
				if (obj is Transaction trn && x.SelectSingleNode("Level") is XmlElement level) LoadLevel(trn.Structure.Root, level);
				if (obj is Transaction || obj is WebPanel || obj is Procedure || obj is WorkPanel)
					foreach (XmlElement v in x.SelectNodes("Variable")) LoadVariable(model, obj, v);
				model.Objects.Add(obj);
				if (obj is PatternBaseData data && x.SelectSingleNode("*[not(self::Property)]") is XmlElement tree)
				{
					var d = new XmlDocument();
					d.AppendChild(d.ImportNode(tree, true));
					data.PatternPart.LoadXml(d);
				}
				parents.Add(Tuple.Create(obj, x.HasAttribute("Parent") ? x.GetAttribute("Parent") : x.HasAttribute("Folder") ? "Folder:" + x.GetAttribute("Folder") : null));
			}
			foreach (var p in parents)
				p.Item1.Parent = p.Item2 == null ? (p.Item1 is Folder && p.Item1 == model.RootFolder ? null : model.RootFolder) : KBObjectReference.Parse(p.Item2).GetKBObject(model);
			model.RootFolder.Parent = null;
			foreach (var obj in model.Objects.GetAll()) if (obj.Parent is PatternInstance instance) instance.GeneratedObjects.Add(obj);
			references.ForEach(r => r());
			foreach (var trn in model.Objects.GetAll<Transaction>()) NormalizeLevel(model, trn.Structure.Root);
			return model;
		}

		static KBObject Create(KBModel model, XmlElement x)
		{
			if (x.Name == "PatternInstance" || x.Name == "PatternSettings")
			{
				var def = PatternEngine.GetPatternDefinition(x.GetAttribute("Pattern")) ?? throw new ApplicationException("Pattern not installed: " + x.GetAttribute("Pattern"));
				return x.Name == "PatternInstance" ? (KBObject)new PatternInstance(model, def) : PatternSettings.Get(model, def);
			}
			if (x.Name == "Folder" && x.GetAttribute("Name") == "Root Folder") return model.RootFolder;
			var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
				.FirstOrDefault(t => t.Name == x.Name && typeof(KBObject).IsAssignableFrom(t) && !t.IsAbstract) ?? throw new ApplicationException("Unknown object type: " + x.Name);
			return (KBObject)Activator.CreateInstance(type, model);
		}

		/// <summary>A property's text as the host types it: a boolean, a whole number, or text.</summary>
		static object Typed(string value) => bool.TryParse(value, out var b) ? b : int.TryParse(value, out var i) ? (object)i : value;

		static string PartName(SourcePart part) => part is RulesPart ? "Rules" : part is EventsPart ? "Events" : part is ConditionsPart ? "Conditions" : "Source";

		static void LoadAttribute(KBObject obj, XmlElement x)
		{
			foreach (var a in new[] { "Type", "Length", "Decimals", "Domain" })
				if (x.HasAttribute(a)) obj.SetPropertyValue(a, x.GetAttribute(a));
		}

		static void LoadLevel(TransactionLevel level, XmlElement x)
		{
			level.Name = x.GetAttribute("Name");
			level.Description = x.HasAttribute("Description") ? x.GetAttribute("Description") : level.Name;
			var model = level.Model;
			foreach (XmlElement a in x.SelectNodes("Attribute"))
			{
				var att = Attribute.Get(model, a.GetAttribute("Name"));
				if (att == null) { att = new Attribute(model) { Name = a.GetAttribute("Name"), Description = a.GetAttribute("Name") }; LoadAttribute(att, a); model.Objects.Add(att); }
				var ta = level.AddAttribute(att, a.GetAttribute("Key") == "true");
				ta.IsDescription = a.GetAttribute("IsDescription") == "true";
				ta.IsInferred = a.GetAttribute("Inferred") == "true";
				ta.IsForeignKey = a.GetAttribute("ForeignKey") == "true";
			}
			foreach (XmlElement l in x.SelectNodes("Level"))
				LoadLevel(level.AddLevel(l.GetAttribute("Name")), l);
		}

		/// <summary>The table of each level holds the keys of the levels above it and the level's own (not inferred) attributes, its key among them, as the IDE normalizes a transaction.</summary>
		static void NormalizeLevel(KBModel model, TransactionLevel level)
		{
			var table = Table.Get(model, level.Name);
			if (table == null) { table = new Table(model) { Name = level.Name, Description = level.Description }; model.Objects.Add(table); }
			for (var parent = level.ParentLevel; parent != null; parent = parent.ParentLevel)
				foreach (var key in parent.PrimaryKey)
					if (!table.TableStructure.Attributes.Any(t => t.Attribute == key.Attribute)) table.TableStructure.Attributes.Add(new TableAttribute(key.Attribute, true));
			foreach (var ta in level.Attributes.Where(a => !a.IsInferred))
				if (!table.TableStructure.Attributes.Any(t => t.Attribute == ta.Attribute)) table.TableStructure.Attributes.Add(new TableAttribute(ta.Attribute, ta.IsKey));
			foreach (var l in level.Levels) NormalizeLevel(model, l);
		}

		static void LoadSDT(KBModel model, SDT sdt, XmlElement x)
		{
			sdt.SDTStructure.Root.IsCollection = x.GetAttribute("Collection") == "true";
			foreach (XmlElement i in x.SelectNodes("Item"))
			{
				var item = new SDTItem(sdt.SDTStructure) { Name = i.GetAttribute("Name"), IsCollection = i.GetAttribute("Collection") == "true" };
				if (i.HasAttribute("Type")) Artech.Genexus.Common.Types.DataType.ParseInto(model, i.GetAttribute("Type"), item);
				sdt.SDTStructure.Root.AddItem(item);
			}
		}

		/// <summary>A subtype group's attributes: each one found or made now, its supertype (and the type it takes from it) once all are read.</summary>
		static void LoadGroup(KBModel model, Group group, XmlElement x, List<Action> references)
		{
			foreach (XmlElement s in x.SelectNodes("Subtype"))
			{
				var att = Attribute.Get(model, s.GetAttribute("Name"));
				if (att == null) { att = new Attribute(model) { Name = s.GetAttribute("Name"), Description = s.GetAttribute("Name") }; model.Objects.Add(att); }
				att.SubtypeGroup = group;
				references.Add(() =>
				{
					att.SuperType = Attribute.Get(model, s.GetAttribute("SuperType")) ?? throw new ApplicationException("No attribute " + s.GetAttribute("SuperType"));
					foreach (var name in new[] { "Type", "Length", "Decimals", "Domain" })
						if (att.IsPropertyDefault(name) && !att.SuperType.IsPropertyDefault(name)) att.SetPropertyValue(name, att.SuperType.GetPropertyValue(name));
				});
			}
		}

		static void LoadVariable(KBModel model, KBObject obj, XmlElement x)
		{
			var part = obj.Parts.Get<VariablesPart>();
			var v = new Variable(part) { Name = x.GetAttribute("Name"), Description = x.GetAttribute("Description") };
			if (x.HasAttribute("Type")) v.Type = (eDBType)Enum.Parse(typeof(eDBType), x.GetAttribute("Type"), true);
			if (x.HasAttribute("Length")) v.Length = int.Parse(x.GetAttribute("Length"));
			if (x.HasAttribute("Domain")) v.DomainBasedOn = Domain.Get(model, x.GetAttribute("Domain"));
			if (x.HasAttribute("BasedOn")) v.AttributeBasedOn = Attribute.Get(model, x.GetAttribute("BasedOn"));
			part.Add(v);
		}

		static void LoadUserControl(XmlElement x)
		{
			var def = new ControlDefinition { Name = x.GetAttribute("Name"), Description = x.GetAttribute("Description"), ControlType = x.GetAttribute("ControlType"), IncludeInControlInfo = x.GetAttribute("IncludeInControlInfo") == "true" };
			def.Platforms.AddRange(x.GetAttribute("Platforms").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			foreach (XmlElement p in x.SelectNodes("Property"))
				def.Properties.Add(new Artech.Common.Properties.PropDefinition { Name = p.GetAttribute("Name"), Category = "General" });
			GenexusBLServices.UserControlsManager.ControlDefinitionCollection.Add(def);
		}

		public static void Save(KBModel model, string file)
		{
			var doc = new XmlDocument();
			var root = doc.AppendChild(doc.CreateElement("KB"));
			foreach (var def in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
			{
				var u = (XmlElement)root.AppendChild(doc.CreateElement("UserControl"));
				u.SetAttribute("Name", def.Name); u.SetAttribute("Description", def.Description); u.SetAttribute("ControlType", def.ControlType);
				u.SetAttribute("Platforms", string.Join(",", def.Platforms));
				if (def.IncludeInControlInfo) u.SetAttribute("IncludeInControlInfo", "true");
				foreach (var p in def.Properties) ((XmlElement)u.AppendChild(doc.CreateElement("Property"))).SetAttribute("Name", p.Name);
			}
			SaveProperties(root, model);
			foreach (var obj in model.Objects.GetAll())
			{
				if (obj is Module) continue;
				var x = (XmlElement)root.AppendChild(doc.CreateElement(obj is PatternSettings ? "PatternSettings" : obj is PatternInstance ? "PatternInstance" : obj.GetType().Name));
				x.SetAttribute("Name", obj.Name);
				if (obj.Description != obj.Name) x.SetAttribute("Description", obj.Description);
				if (obj is PatternBaseData data) x.SetAttribute("Pattern", data.Definition.Name);
				if (obj.Module != null && obj.Module.Name != "Root Module") x.SetAttribute("Module", obj.Module.Name);
				if (obj.Parent != null && obj.Parent != model.RootFolder) x.SetAttribute("Parent", new KBObjectReference(obj.Parent).KeyString);
				if (obj.Categories.Any()) x.SetAttribute("Categories", string.Join(",", obj.Categories.Select(c => c.Name)));
				SaveProperties(x, obj);
				foreach (var part in obj.Parts.OfType<SourcePart>())
					if (part.Source.Length > 0) x.AppendChild(doc.CreateElement(PartName(part))).AppendChild(doc.CreateCDataSection(part.Source));
				if (obj.Parts.Get<WebFormPart>() is WebFormPart webForm && webForm.EditableContent.Length > 0) x.AppendChild(doc.CreateElement("WebForm")).AppendChild(doc.CreateCDataSection(webForm.EditableContent));
				foreach (var part in obj.Parts)
					if (part.Data.Length > 0)
					{
						var d = (XmlElement)x.AppendChild(doc.CreateElement("Part"));
						d.SetAttribute("Type", part.Type.ToString()); d.InnerText = Convert.ToBase64String(part.Data);
					}
				if (obj is SDT sdt) SaveSDT(sdt, x);
				if (obj is Group group)
					foreach (var att in model.Objects.GetAll<Attribute>().Where(a => a.SubtypeGroup == group))
					{
						var e = (XmlElement)x.AppendChild(doc.CreateElement("Subtype"));
						e.SetAttribute("Name", att.Name); e.SetAttribute("SuperType", att.SuperType?.Name);
					}
				if (obj is Transaction trn) x.AppendChild(SaveLevel(doc, trn.Structure.Root));
				if (obj.Parts.Get<VariablesPart>() is VariablesPart vars)
					foreach (var v in vars.Variables)
					{
						var e = (XmlElement)x.AppendChild(doc.CreateElement("Variable"));
						e.SetAttribute("Name", v.Name); e.SetAttribute("Description", v.Description); e.SetAttribute("Type", v.Type.ToString()); e.SetAttribute("Length", v.Length.ToString());
						if (v.DomainBasedOn != null) e.SetAttribute("Domain", v.DomainBasedOn.Name);
						if (v.AttributeBasedOn != null) e.SetAttribute("BasedOn", v.AttributeBasedOn.Name);
					}
				if (obj is PatternBaseData pd) x.AppendChild(pd.PatternPart.RootElement.ToXml(doc));
			}
			doc.Save(file);
		}

		static void SaveSDT(SDT sdt, XmlElement x)
		{
			if (sdt.SDTStructure.Root.IsCollection) x.SetAttribute("Collection", "true");
			foreach (SDTItem item in sdt.SDTStructure.Root.Items)
			{
				var e = (XmlElement)x.AppendChild(x.OwnerDocument.CreateElement("Item"));
				e.SetAttribute("Name", item.Name);
				e.SetAttribute("Type", item.DomainBasedOn?.Name ?? item.AttributeBasedOn?.Name ?? (item.Type == eDBType.GX_SDT ? item.GetPropertyValue<string>("ATTCUSTOMTYPE") : item.Type.ToString()));
				if (item.IsCollection) e.SetAttribute("Collection", "true");
			}
		}

		static void SaveProperties(XmlNode x, Artech.Common.Properties.PropertiesObject obj)
		{
			foreach (var name in obj.PropertyNames)
			{
				var value = obj.GetPropertyValue(name);
				if (value == null || value.GetType().IsClass && !(value is string) && !(value is KBObjectReference)) continue;
				var p = (XmlElement)x.AppendChild(x.OwnerDocument.CreateElement("Property"));
				p.SetAttribute("Name", name); p.SetAttribute("Value", value.ToString());
			}
		}

		static XmlElement SaveLevel(XmlDocument doc, TransactionLevel level)
		{
			var x = doc.CreateElement("Level");
			x.SetAttribute("Name", level.Name);
			if (level.Description != level.Name) x.SetAttribute("Description", level.Description);
			foreach (var ta in level.Attributes)
			{
				var a = (XmlElement)x.AppendChild(doc.CreateElement("Attribute"));
				a.SetAttribute("Name", ta.Name);
				if (ta.IsKey) a.SetAttribute("Key", "true");
				if (ta.IsDescription) a.SetAttribute("IsDescription", "true");
				if (ta.IsInferred) a.SetAttribute("Inferred", "true");
				if (ta.IsForeignKey) a.SetAttribute("ForeignKey", "true");
			}
			foreach (var l in level.Levels) x.AppendChild(SaveLevel(doc, l));
			return x;
		}
	}
}
