// Stand-in for the host IDE's API: the classes a pattern derives from, which the host calls in its own order.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;

namespace Artech.Packages.Patterns.Custom
{
	public interface IDefaultInstanceGenerator { void Generate(KBObject baseObject, PatternInstance instance); bool GetDependencies(IList<KBObjectDescriptor> dependencies); }
	public interface IPatternBuildProcess
	{
		void BeforeStartBuild(PatternInstance instance);
		void UpdateParentObject(KBObject parent, PatternInstance instance);
		void BeforeGenerateObjects(PatternInstance instance, IBaseCollection<PatternObject> buildObjects);
		void BeforeGenerateObject(PatternInstance instance, InstanceObject instanceObject);
		void BeforeSaveObjects(PatternInstance instance, InstanceObjects instanceObjects);
		void AfterSaveObjects(PatternInstance instance, InstanceObjects instanceObjects);
	}
	public interface IPatternDeleteProcess { void UpdateParentObject(KBObject parent, PatternInstance instance); }
	public interface IPatternVersionAdapter
	{
		bool ConvertBeforeRead(PatternBaseData data, XmlDocument document, Version fromVersion, Version toVersion);
		bool ConvertAfterRead(PatternInstance instance, XmlDocument rawData, Version fromVersion, Version toVersion);
	}
	public interface IPatternCustomTypeSupport { IPatternCustomTypeEditor GetTypeEditor(string typeId); }
	public interface IPatternCustomTypeEditor
	{
		CustomTypeEditorKind EditorKind { get; }
		void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<object> values);
		void GetDependencies(SpecificationType elementType, SpecificationAttribute attribute, List<SpecificationAttribute> dependsOn);
	}
	public interface IPatternEditorHelper
	{
		IEnumerable<IPatternEditorCommand> GetCommands(PatternInstanceElement onElement);
		bool CustomShowElement(PatternInstanceElement element, ref string caption, ref Icon icon);
		void InitializeElement(PatternInstanceElement element);
	}
	public interface IPatternEditorCommand
	{
		string Text { get; }
		PatternInstanceElement BaseElement { get; set; }
		void Query(CommandData cmdData, CommandStatus status);
		void Exec(CommandData cmdData);
	}
	public interface IPatternImportHelper
	{
		void ConvertDocument(OldInstanceFile instanceFile);
		KBObjectNameKey GetParentObject(KBModel model, OldInstanceFile instanceFile);
		bool IsStandaloneInstance(KBModel model, OldInstanceFile instanceFile, out QualifiedName instanceName);
		IEnumerable<KBObjectNameKey> GetObsoleteObjects(PatternInstance instance, OldInstanceFile instanceFile);
		void AfterImportResources(PatternInstance instance);
	}
	public interface IPatternCustomProperties { void GetElementProperties(PatternBaseData patternObject, SpecificationType type, PatternElementCustomProperties properties); }

	/// <summary>How a custom type's values are edited; each kind is a combo of its values.</summary>
	public enum CustomTypeEditorKind { ComboBox, Combo, ComboValues }

	public abstract class PatternImplementation
	{
		public virtual IDefaultInstanceGenerator GetInstanceGenerator() => null;
		public virtual IPatternBuildProcess GetBuildProcess() => null;
		public virtual IPatternDeleteProcess GetDeleteProcess() => null;
		public virtual IPatternVersionAdapter GetInstanceVersionAdapter() => null;
		public virtual IPatternVersionAdapter GetSettingsVersionAdapter() => null;
		public virtual IPatternCustomTypeSupport GetCustomTypeSupport() => null;
		public virtual IPatternEditorHelper GetInstanceEditorHelper() => null;
		public virtual IPatternEditorHelper GetSettingsEditorHelper() => null;
		public virtual IPatternImportHelper GetImportHelper() => null;
		public virtual IPatternCustomProperties GetCustomProperties() => null;
	}

	public abstract class DefaultInstanceGenerator : IDefaultInstanceGenerator
	{
		public abstract void Generate(KBObject baseObject, PatternInstance instance);
		public virtual bool GetDependencies(IList<KBObjectDescriptor> dependencies) => false;
	}

	public abstract partial class PatternBuildProcess : IPatternBuildProcess
	{
		public virtual void BeforeStartBuild(PatternInstance instance) { }
		public virtual void UpdateParentObject(KBObject parent, PatternInstance instance) { }
		public virtual void BeforeGenerateObjects(PatternInstance instance, IBaseCollection<PatternObject> buildObjects) { }
		public virtual void BeforeGenerateObject(PatternInstance instance, InstanceObject instanceObject) { }
		public virtual void BeforeSaveObjects(PatternInstance instance, InstanceObjects instanceObjects) { }
		public virtual void AfterSaveObjects(PatternInstance instance, InstanceObjects instanceObjects) { }
		/// <summary>After resources (settings among them) were imported.</summary>
		public virtual void AfterImportResources(PatternInstance instance) { }
	}

	public abstract class PatternDeleteProcess : IPatternDeleteProcess
	{
		public virtual void UpdateParentObject(KBObject parent, PatternInstance instance) { }
	}

	public abstract class PatternVersionAdapter : IPatternVersionAdapter
	{
		protected virtual bool ConvertBeforeRead(PatternBaseData data, XmlDocument document, Version fromVersion, Version toVersion) => false;
		protected virtual bool ConvertAfterRead(PatternInstance instance, XmlDocument rawData, Version fromVersion, Version toVersion) => false;
		bool IPatternVersionAdapter.ConvertBeforeRead(PatternBaseData data, XmlDocument document, Version fromVersion, Version toVersion) => ConvertBeforeRead(data, document, fromVersion, toVersion);
		bool IPatternVersionAdapter.ConvertAfterRead(PatternInstance instance, XmlDocument rawData, Version fromVersion, Version toVersion) => ConvertAfterRead(instance, rawData, fromVersion, toVersion);
	}
	public abstract class PatternInstanceVersionAdapter : PatternVersionAdapter { }
	public abstract class PatternSettingsVersionAdapter : PatternVersionAdapter { }

	public abstract class PatternCustomTypeSupport : IPatternCustomTypeSupport
	{
		public abstract IPatternCustomTypeEditor GetTypeEditor(string typeId);
	}

	public abstract class PatternCustomTypeEditor : IPatternCustomTypeEditor
	{
		public virtual CustomTypeEditorKind EditorKind => CustomTypeEditorKind.ComboBox;
		public virtual void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<object> values) { }
		public virtual void GetDependencies(SpecificationType elementType, SpecificationAttribute attribute, List<SpecificationAttribute> dependsOn) { }
	}

	public abstract class PatternEditorHelper : IPatternEditorHelper
	{
		public virtual IEnumerable<IPatternEditorCommand> GetCommands(PatternInstanceElement onElement) => new IPatternEditorCommand[0];
		public virtual bool CustomShowElement(PatternInstanceElement element, ref string caption, ref Icon icon) => false;
		public virtual void InitializeElement(PatternInstanceElement element) { }
	}

	public abstract class PatternEditorCommand : IPatternEditorCommand
	{
		protected PatternEditorCommand(PatternInstanceElement onElement) { BaseElement = onElement; }
		public abstract string Text { get; }
		public PatternInstanceElement BaseElement { get; set; }
		public virtual void Query(CommandData cmdData, CommandStatus status) { status.State = CommandState.Enabled; }
		public abstract void Exec(CommandData cmdData);
	}

	/// <summary>An import helper: turns an old instance file into the current form, with the helpers it inherits for that.</summary>
	public abstract partial class PatternImportHelper : IPatternImportHelper
	{
		protected PatternImportHelper() { }
		protected PatternImportHelper(PatternDefinition definition) { Definition = definition; }
		public PatternDefinition Definition { get; }

		public virtual void ConvertDocument(OldInstanceFile instanceFile) { }
		public virtual KBObjectNameKey GetParentObject(KBModel model, OldInstanceFile instanceFile) => null;
		public virtual bool IsStandaloneInstance(KBModel model, OldInstanceFile instanceFile, out QualifiedName instanceName) { instanceName = null; return false; }
		public virtual IEnumerable<KBObjectNameKey> GetObsoleteObjects(PatternInstance instance, OldInstanceFile instanceFile) => new KBObjectNameKey[0];
		public virtual void AfterImportResources(PatternInstance instance) { }

		/// <summary>Removes the attributes with an empty value from the nodes the path selects.</summary>
		protected void RemoveEmptyAttributes(XmlElement root, string xpath)
		{
			foreach (XmlElement node in root.SelectNodes(xpath).OfType<XmlElement>())
				foreach (var attribute in node.Attributes.Cast<XmlAttribute>().Where(a => a.Value.Length == 0).ToList())
					node.Attributes.Remove(attribute);
		}

		/// <summary>Turns the object names in an attribute of the selected nodes into references ("Type:Name") to objects of the given type.</summary>
		protected void ConvertReferences(XmlElement root, string xpath, string attributeName, Guid objectType)
		{
			var typeName = (LoadedTypes.FindObjectType(objectType) ?? throw new ArgumentException("Unknown object type " + objectType)).Name;
			foreach (XmlElement node in root.SelectNodes(xpath).OfType<XmlElement>())
			{
				var value = node.GetAttribute(attributeName);
				if (value.Length > 0 && value.IndexOf(':') < 0) node.SetAttribute(attributeName, new KBObjectReference(typeName, value).KeyString);
			}
		}

		/// <summary>The object name of a reference ("Type:Name"); a plain name is returned as it is.</summary>
		protected string ConvertReferenceToName(string value)
		{
			if (string.IsNullOrEmpty(value) || value.IndexOf(':') < 0) return value;
			return KBObjectReference.Parse(value).Name;
		}
	}

	public abstract class PatternCustomProperties : IPatternCustomProperties
	{
		public abstract void GetElementProperties(PatternBaseData patternObject, SpecificationType type, PatternElementCustomProperties properties);
	}
}
