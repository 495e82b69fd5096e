// Stand-in for the host IDE's API: the errors the pattern engine raises.
using System;

namespace Artech.Packages.Patterns
{
	public class PatternException : Exception
	{
		public PatternException(string message) : base(message) { }
	}

	public class PatternApplicationException : PatternException
	{
		public PatternApplicationException(string message) : base(message) { }
	}

	public class PatternInstanceException : PatternException
	{
		public PatternInstanceException(string message) : base(message) { }
	}

	public class PatternDefinitionException : PatternException
	{
		public PatternDefinitionException(string message) : base(message) { }
	}
}
