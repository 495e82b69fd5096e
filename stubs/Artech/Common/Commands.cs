// Stand-in for the host IDE's API: commands, keyed by package and name, and the handlers a package binds to them.
using System;
using System.Collections.Generic;

namespace Artech.Common.Framework.Commands
{
	public enum CommandState { Enabled, Disabled, Hidden, Hiden = Hidden, Unsupported }

	public partial class CommandStatus
	{
		public CommandState State { get; set; } = CommandState.Enabled;
	}

	public partial class CommandData
	{
		public CommandData() { }
		public CommandData(object context) { }
	}

	public partial class CommandKey
	{
		public CommandKey(Guid package, string name) { Package = package; Name = name; }
		public Guid Package { get; }
		public string Name { get; }
		public override bool Equals(object obj) => obj is CommandKey k && k.Package == Package && k.Name == Name;
		public override int GetHashCode() => Package.GetHashCode() ^ Name.GetHashCode();
		public override string ToString() => Name;
	}

	public delegate bool ExecHandler(CommandData data);

	public interface ICommandTarget
	{
		bool Exec(CommandKey key, CommandData data);
		IEnumerable<CommandKey> Keys { get; }
	}

	/// <summary>Keeps key to handler, so a command can be run by its name.</summary>
	public partial class CommandDelegator : ICommandTarget
	{
		readonly Dictionary<CommandKey, ExecHandler> m_Handlers = new Dictionary<CommandKey, ExecHandler>();
		public void AddCommand(CommandKey key, ExecHandler exec) => m_Handlers[key] = exec;
		public IEnumerable<CommandKey> Keys => m_Handlers.Keys;
		public bool Exec(CommandKey key, CommandData data) => m_Handlers.TryGetValue(key, out var h) && h(data);
	}
}
