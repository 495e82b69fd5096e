// Stand-in for the host IDE's API: the base of a package the IDE loads, which registers its commands, editors and types.
using System;
using System.Collections.Generic;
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
		public virtual void Initialize(IGxServiceProvider services) { }
		protected void AddCommandTarget(ICommandTarget target) => CommandTargets.Add(target);
	}
}
