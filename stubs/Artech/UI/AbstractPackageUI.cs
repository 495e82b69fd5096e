// Stand-in for the host IDE's API: the base of a package the IDE loads, which registers its commands, editors by part type,
// KB categories, object types and part types. The host opens a part in the editor registered for its type.
using System;
using System.Collections.Generic;
using System.Drawing;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.UI.Framework.Editors;
using Artech.Common.Framework.Commands;

namespace Artech.Architecture.Common.Services
{
	public interface IGxServiceProvider { }
}

namespace Artech.Architecture.UI.Framework.Packages
{
	using Artech.Architecture.Common.Services;

	public abstract partial class AbstractPackageUI
	{
		public abstract string Name { get; }
		public List<ICommandTarget> CommandTargets { get; } = new List<ICommandTarget>();
		/// <summary>Editor type by the Guid of the part type it edits.</summary>
		public Dictionary<Guid, Type> Editors { get; } = new Dictionary<Guid, Type>();

		public virtual void Initialize(IGxServiceProvider services) { }
		protected void AddCommandTarget(ICommandTarget target) => CommandTargets.Add(target);

		protected void AddEditor<T>(Guid partType) where T : BaseEditor, new() => Editors[partType] = typeof(T);

		/// <summary>The IDE shows the category in its tree of categories; the stand-in has no such tree.</summary>
		protected void AddCategory(Guid id, string name, Icon icon) { }

		protected void AddObjectType<T>() where T : KBObject
		{
			var attribute = (KBObjectDescriptorAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(KBObjectDescriptorAttribute));
			var descriptor = new KBObjectDescriptor(new Guid(attribute.Id), attribute.Name, typeof(T)) { Icon = attribute.GetIcon(typeof(T).Assembly) };
			PackageManager.Manager.Register(descriptor);
		}

		protected void AddPart<T>() where T : KBObjectPart
		{
			var attribute = (KBObjectPartDescriptorAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(KBObjectPartDescriptorAttribute));
			attribute.GetIcon(typeof(T).Assembly);
		}
	}
}
