using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Reads and edits GeneXus source text: rules, events and conditions. A block runs from a
    /// start delimiter to the first end delimiter after it, both included, for example "Event
    /// Start" to "EndEvent", or a pair of generated-code marker comments. Delimiters match
    /// ignoring case, any run of white space in them matches any other, and one that starts or
    /// ends with a letter matches whole words only, so "Event" is not found inside "EndEvent".
    /// Lines are counted from 0.
    /// </summary>
    public class BasicParser
    {
        /// <summary>
        /// A comment ("//" to the end of the line, or "/* */") or a string literal (quoted with '
        /// or ", on one line). Matched from left to right, so "//" inside a string is no comment.
        /// </summary>
        private static readonly Regex ms_CommentOrString = new Regex(@"//[^\r\n]*|/\*[\s\S]*?(?:\*/|\z)|'[^'\r\n]*'?|""[^""\r\n]*""?");
        /// <summary>
        /// One line with its line break. The empty rest after a final line break is no line.
        /// </summary>
        private static readonly Regex ms_Line = new Regex(@"[^\r\n]*(?:\r\n?|\n)|[^\r\n]+\z");

        private string m_Text;

        public BasicParser(string text)
        {
            this.m_Text = text;
        }

        public string Text
        {
            get { return this.m_Text; }
        }

        public override string ToString()
        {
            return this.m_Text;
        }

        /// <summary>
        /// Returns the first block in code, or String.Empty when there is none.
        /// </summary>
        public string GetBlock(string start, string end)
        {
            return GetBlock(start, end, true);
        }

        /// <summary>
        /// Returns the first block, or String.Empty when there is none. With codeOnly false the
        /// delimiters are also found inside comments and strings.
        /// </summary>
        public string GetBlock(string start, string end, bool codeOnly)
        {
            string block = GetBlock(new string[] { start }, new string[] { end }, 0, codeOnly);
            return block == null ? String.Empty : block;
        }

        /// <summary>
        /// Returns the first block in code, or null when there is none. Each delimiter is a row of
        /// words, for example {"Event", "Grid", "Load"}.
        /// </summary>
        public string GetBlock(string[] start, string[] end)
        {
            return GetBlock(start, end, 0, true);
        }

        /// <summary>
        /// Returns the first block that starts at or after the given line, or null when there is
        /// none. With codeOnly false the delimiters are also found inside comments and strings.
        /// </summary>
        public string GetBlock(string[] start, string[] end, int line, bool codeOnly)
        {
            int blockStart, blockEnd;
            if (!FindBlock(start, end, LineStart(line), codeOnly, out blockStart, out blockEnd))
            {
                return null;
            }
            return this.m_Text.Substring(blockStart, blockEnd - blockStart);
        }

        /// <summary>
        /// Returns every block in code, in order.
        /// </summary>
        public string[] GetBlocks(string start, string end)
        {
            List<string> blocks = new List<string>();
            int position = 0;
            int blockStart, blockEnd;
            while (FindBlock(new string[] { start }, new string[] { end }, position, true, out blockStart, out blockEnd))
            {
                blocks.Add(this.m_Text.Substring(blockStart, blockEnd - blockStart));
                position = blockEnd;
            }
            return blocks.ToArray();
        }

        /// <summary>
        /// Deletes the first block in code and returns false when there is none. A block alone on
        /// its lines takes those lines with it, so inserting a block and deleting it again gives
        /// back the text as it was.
        /// </summary>
        public bool DeleteBlock(string[] start, string[] end)
        {
            int blockStart, blockEnd;
            if (!FindBlock(start, end, 0, true, out blockStart, out blockEnd))
            {
                return false;
            }

            // Line break (or start of text) and blanks before the block, blanks and line break
            // (or end of text) after it
            Match before = Regex.Match(this.m_Text.Substring(0, blockStart), @"(\r\n?|\n|^)[ \t]*\z");
            Match after = Regex.Match(this.m_Text.Substring(blockEnd), @"\A[ \t]*(\r\n?|\n|\z)");
            if (before.Success && after.Success)
            {
                // The line break after the block goes; at the end of the text, the one before it
                if (after.Groups[1].Length > 0)
                {
                    blockStart -= before.Length - before.Groups[1].Length;
                }
                else
                {
                    blockStart -= before.Length;
                }
                blockEnd += after.Length;
            }

            this.m_Text = this.m_Text.Remove(blockStart, blockEnd - blockStart);
            return true;
        }

        /// <summary>
        /// Replaces the first block in code with the text. Nothing changes when there is none.
        /// </summary>
        public void ReplaceBlock(string[] start, string[] end, string text)
        {
            int blockStart, blockEnd;
            if (FindBlock(start, end, 0, true, out blockStart, out blockEnd))
            {
                this.m_Text = this.m_Text.Substring(0, blockStart) + text + this.m_Text.Substring(blockEnd);
            }
        }

        /// <summary>
        /// Puts every block in code inside "/*" and "*/". A block already commented out is not in
        /// code any more, so running it again changes nothing.
        /// </summary>
        public void CommentBlocks(string[] start, string[] end)
        {
            int position = 0;
            int blockStart, blockEnd;
            while (FindBlock(start, end, position, true, out blockStart, out blockEnd))
            {
                this.m_Text = this.m_Text.Insert(blockEnd, "*/").Insert(blockStart, "/*");
                position = blockEnd + 4;
            }
        }

        /// <summary>
        /// Inserts the text as lines of their own before the given line, or after the last line
        /// when the text has no such line.
        /// </summary>
        public void InsertBefore(int line, string text)
        {
            int position = LineStart(line);
            if (position == this.m_Text.Length)
            {
                InsertAfter(text);
            }
            else
            {
                this.m_Text = this.m_Text.Insert(position, text + LineBreak());
            }
        }

        /// <summary>
        /// Appends the text as lines of their own after the last line.
        /// </summary>
        public void InsertAfter(string text)
        {
            if (this.m_Text.Length > 0 && !this.m_Text.EndsWith("\n") && !this.m_Text.EndsWith("\r"))
            {
                this.m_Text += LineBreak();
            }
            this.m_Text += text;
        }

        /// <summary>
        /// Puts the text at the start of every line.
        /// </summary>
        public void InsertBeforeOnEachLine(string text)
        {
            this.m_Text = ms_Line.Replace(this.m_Text, m => text + m.Value);
        }

        /// <summary>
        /// Replaces every match in code (not inside comments or strings), matched as delimiters
        /// are.
        /// </summary>
        public void Replace(string oldText, string newText)
        {
            bool[] inside = Inside();
            this.m_Text = Delimiter(new string[] { oldText }).Replace(this.m_Text, m => inside[m.Index] ? m.Value : newText);
        }

        /// <summary>
        /// Deletes every comment. A line that held nothing but comments goes with its line break.
        /// </summary>
        public void RemoveComments()
        {
            // Each comment becomes a '\0' first, to tell a line left blank by it from a line that
            // was blank already
            string text = ms_CommentOrString.Replace(this.m_Text, m => m.Value.StartsWith("/") ? "\0" : m.Value);
            this.m_Text = ms_Line.Replace(text, m => m.Value.IndexOf('\0') >= 0 && m.Value.Replace("\0", "").Trim().Length == 0 ? "" : m.Value.Replace("\0", ""));
        }

        /// <summary>
        /// Deletes every line that is empty or holds only blanks.
        /// </summary>
        public void RemoveEmptyLines()
        {
            this.m_Text = ms_Line.Replace(this.m_Text, m => m.Value.Trim().Length == 0 ? "" : m.Value);
        }

        /// <summary>
        /// Finds the first block whose start delimiter is at or after position.
        /// </summary>
        private bool FindBlock(string[] start, string[] end, int position, bool codeOnly, out int blockStart, out int blockEnd)
        {
            blockStart = 0;
            blockEnd = 0;
            Match first = Find(start, position, codeOnly);
            Match last = first == null ? null : Find(end, first.Index + first.Length, codeOnly);
            if (last == null)
            {
                return false;
            }
            blockStart = first.Index;
            blockEnd = last.Index + last.Length;
            return true;
        }

        /// <summary>
        /// Finds the first match at or after position. When only code counts, a match may still
        /// start on the first character of a comment, so a marker comment is found while a
        /// commented-out "Event Start" is not.
        /// </summary>
        private Match Find(string[] words, int position, bool codeOnly)
        {
            Regex delimiter = Delimiter(words);
            bool[] inside = codeOnly ? Inside() : new bool[this.m_Text.Length];
            for (Match m = delimiter.Match(this.m_Text, position); m.Success; m = delimiter.Match(this.m_Text, m.Index + 1))
            {
                if (!inside[m.Index])
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Marks every character of a comment or string but its first.
        /// </summary>
        private bool[] Inside()
        {
            bool[] inside = new bool[this.m_Text.Length];
            foreach (Match m in ms_CommentOrString.Matches(this.m_Text))
            {
                for (int i = m.Index + 1; i < m.Index + m.Length; i++)
                {
                    inside[i] = true;
                }
            }
            return inside;
        }

        /// <summary>
        /// Builds the pattern for a row of words: white space inside a word matches any white
        /// space, words may be split by white space, and a word starting or ending with a letter
        /// only matches whole (a leading '&amp;' makes a variable, so "&amp;Event" is no "Event").
        /// </summary>
        private static Regex Delimiter(string[] words)
        {
            StringBuilder pattern = new StringBuilder();
            foreach (string word in words)
            {
                string w = word.Trim();
                if (pattern.Length > 0)
                {
                    pattern.Append(@"\s*");
                }
                if (Regex.IsMatch(w, @"\A\w"))
                {
                    pattern.Append(@"(?<![\w&])");
                }
                pattern.Append(string.Join(@"\s+", Array.ConvertAll(Regex.Split(w, @"\s+"), Regex.Escape)));
                if (Regex.IsMatch(w, @"\w\z"))
                {
                    pattern.Append(@"(?!\w)");
                }
            }
            return new Regex(pattern.ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Position where the line starts, or the end of the text when there is no such line.
        /// </summary>
        private int LineStart(int line)
        {
            MatchCollection lines = ms_Line.Matches(this.m_Text);
            return line < lines.Count ? lines[line].Index : this.m_Text.Length;
        }

        /// <summary>
        /// The text's own line break, so inserted lines match the rest.
        /// </summary>
        private string LineBreak()
        {
            Match lineBreak = Regex.Match(this.m_Text, @"\r\n?|\n");
            return lineBreak.Success ? lineBreak.Value : System.Environment.NewLine;
        }
    }
}
