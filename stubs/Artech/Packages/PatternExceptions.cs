// Stand-in for the host IDE's API: the errors the pattern engine raises.
using System;

namespace Artech.Packages.Patterns
{
	public class PatternException : Exception
	{
		public PatternException() { }
		public PatternException(string message) : base(message) { }
		public PatternException(string message, Exception inner) : base(message, inner) { }
	}

	public class PatternApplicationException : PatternException
	{
		public PatternApplicationException(string message) : base(message) { }
		public PatternApplicationException(string message, Exception inner) : base(message, inner) { }
	}

	public class PatternInstanceException : PatternException
	{
		public PatternInstanceException(string message) : base(message) { }
		public PatternInstanceException(string message, Exception inner) : base(message, inner) { }
	}

	public class PatternDefinitionException : PatternException
	{
		public PatternDefinitionException(string message) : base(message) { }
	}
}
