/*
 * Finds each occurrence of a command word in a piece of code, ignoring case, reads the single
 * token that follows it, and builds a copy of the code with each occurrence and its token
 * replaced. A caller loops while ExistCommand is true, reading NextCommandParameters and then
 * calling NextCommandReplace, which moves the shared scan position past the occurrence;
 * ReplacedCode then gives the finished text.
 */
using System;

namespace SyriVia.Patterns.PXTools.Helper
{
	// ------------------------------------------------------------
	// Class: CommandParser
	// ------------------------------------------------------------
	public class CommandParser
	{
		// Constructors
		public CommandParser(string originalCode, string command)
		{
			m_OriginalCode = originalCode;
			// Searches run on this lowercased copy while text is cut from the original, so a match
			// is case-insensitive but the token keeps its case.
			m_CodeToLower = originalCode.ToLower();
			m_Command = command.ToLower();
			m_ReplacedCode = "";
		}

		/// <summary>
		/// Only looks from the current scan position, so occurrences already replaced are not found
		/// again.
		/// </summary>
		public bool ExistCommand()
		{
			int resP;
			resP = m_CodeToLower.IndexOf(m_Command, m_Position);
			return !(resP==-1);
		}

		/// <summary>
		/// Returns the token after the next occurrence, or "" when none remains or the command ends
		/// the code. Example: "Call  Foo bar" with command "call" gives pini 5, then 6 after the
		/// space loop, and the end is the space at 9, giving "Foo".
		/// </summary>
		public string NextCommandParameters()
		{
			string resParameters = "";
			int resP = m_CodeToLower.IndexOf(m_Command, m_Position);
			if (resP!=-1)
			{
				// The single character after the command name is skipped, unless it is a line
				// break, before leading spaces and tabs are skipped.
				int pini = resP + m_Command.Length;
				if (pini < m_OriginalCode.Length && m_CodeToLower[pini] != '\n' && m_CodeToLower[pini] != '\r')
				{
					pini++;
				}
				while (pini<m_OriginalCode.Length && (m_CodeToLower.Substring(pini, 1)==" " || m_CodeToLower.Substring(pini, 1)=="\t"))
				{
					pini++;
				}
				if (pini < m_OriginalCode.Length)
				{
					int largo = EndCommandParameters() - pini;
					resParameters = m_OriginalCode.Substring(pini, largo).Trim();
				}
			}
			return resParameters;
		}
					
		/// <summary>
		/// Repeats the start search of NextCommandParameters and returns the index of the first
		/// line break, space or tab after the token's start. It returns the code length when
		/// nothing follows.
		/// </summary>
		public int EndCommandParameters()
		{
			int resEnd = m_OriginalCode.Length;
			int resP = m_CodeToLower.IndexOf(m_Command, m_Position);
			if (resP!=-1)
			{
				int pini = resP + m_Command.Length;
				if (pini < m_OriginalCode.Length && m_CodeToLower[pini] != '\n' && m_CodeToLower[pini] != '\r')
				{
					pini++;
				}
				while (pini < m_OriginalCode.Length && (m_CodeToLower.Substring(pini, 1)==" " || m_CodeToLower.Substring(pini, 1)=="\t"))
				{
					pini++;
				}
				if (pini < m_OriginalCode.Length)
				{
					resEnd = m_CodeToLower.IndexOf("\r\n", pini);
					if (resEnd == -1)
					{
						resEnd = m_OriginalCode.Length;
					}
					int resEnd2 = m_CodeToLower.IndexOf("\n", pini);
					if (resEnd2 != -1 && resEnd2 < resEnd)
					{
						resEnd = resEnd2;
					}
					resEnd2 = m_CodeToLower.IndexOf("\r", pini);
					if (resEnd2 != -1 && resEnd2 < resEnd)
					{
						resEnd = resEnd2;
					}
					resEnd2 = m_CodeToLower.IndexOf(" ", pini);
					if (resEnd2 != -1 && resEnd2 < resEnd)
					{
						resEnd = resEnd2;
					}
					resEnd2 = m_CodeToLower.IndexOf("\t", pini);
					if (resEnd2 != -1 && resEnd2 < resEnd)
					{
						resEnd = resEnd2;
					}
				}
			}

			return resEnd;
		}

		/// <summary>
		/// Does nothing when no occurrence remains. Read the parameters first, because this call
		/// advances the position.
		/// </summary>
		public void NextCommandReplace(string commandReplace)
		{
			int resP = m_CodeToLower.IndexOf(m_Command, m_Position);
			if (resP!=-1)
			{
				int pEnd = EndCommandParameters();
				int largo = resP - m_Position;
				m_ReplacedCode = m_ReplacedCode + m_OriginalCode.Substring(m_Position, largo) + commandReplace;
				// Whatever follows the token on its line stays in the text still to be copied.
				m_Position = pEnd;
			}
		}

		/// <summary>
		/// Reading this does not change state, so it can be read after any number of replacements.
		/// </summary>
		public string ReplacedCode {
			get {
				return m_ReplacedCode + m_OriginalCode.Substring(m_Position);
			}
		}

		// Instance variables
		string m_OriginalCode;
		string m_CodeToLower;
		string m_Command;
		/// <summary>
		/// Starts at 0 and only moves forward.
		/// </summary>
		int m_Position;
		string m_ReplacedCode;
	}
} // End of namespace SyriVia.Patterns.PXTools.Helper
