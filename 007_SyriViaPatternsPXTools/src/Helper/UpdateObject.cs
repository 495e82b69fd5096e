/*
 * Keeps generated code in marker-delimited blocks of object source handled by a BasicParser, so it
 * can be rewritten on each run without touching hand-written code. AppendRules replaces the rules
 * block only when its text changed. UpdateEventCode rebuilds one event with the generated block
 * placed before or after the existing body. DeleteGeneratedBlocks strips the marked blocks.
 * UpdateObjectParameters carries the marker pair and the placement these methods rely on.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXTools.Helper
{
    public static class UpdateObject
    {
        public enum CodePosition
        {
            First,
            AtTheEnd,
            // Rules have no primary key load to follow: AppendRules writes them at the end.
            EndOfPrimaryKeyLoad
        }

        /// <summary>
        /// If the existing block equals the new one, ignoring case, the source is left untouched.
        /// Otherwise all generated blocks are deleted and the new one is inserted at the start for
        /// First, or through InsertAfter for any other position.
        /// </summary>
        public static void AppendRules(BasicParser parser, string rules, UpdateObjectParameters parameters)
        {
            string parameterBlock = parameters.GeneratedMarkerStart + System.Environment.NewLine +
                                    rules + System.Environment.NewLine +
                                    parameters.GeneratedMarkerEnd;

            string currentBlock = parser.GetBlock(new string[] { parameters.GeneratedMarkerStart }, new string[] { parameters.GeneratedMarkerEnd });
            if (currentBlock == null || string.Compare(currentBlock, parameterBlock, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                //Delete old parameters if any
                DeleteGeneratedBlocks(parser, parameters);

                //Write the new parameters block
                if (parameters.CodePosition == CodePosition.First)
                {
                    parser.InsertBefore(0, parameterBlock);
                }
                else
                {
                    parser.InsertAfter(parameterBlock);
                }
            }
        }

        public static void UpdateEventCode(BasicParser parser, string[] eventName, string eventCode, UpdateObjectParameters parameters)
        {
            StringBuilder eventBlock = new StringBuilder();
            // The name parts are joined with spaces for the header and, with Event, also serve as
            // the start tokens for finding the existing event.
            eventBlock.AppendLine("Event " + string.Join(" ", eventName));
            if (parameters.CodePosition == CodePosition.First)
            {
                eventBlock.AppendLine(TextFunctions.Indent(parameters.GeneratedMarkerStart, 1));
                eventBlock.AppendLine(TextFunctions.Indent(eventCode, 1));
                eventBlock.AppendLine(TextFunctions.Indent(parameters.GeneratedMarkerEnd, 1));
            }

            //Get existing event code if exists and add it
            bool isNewEvent = true;
            List<string> lineStart = new List<string>();
            lineStart.Add("Event");
            lineStart.AddRange(eventName);
            // A null result means the event does not exist yet and will be created.
            string eventbody = parser.GetBlock(lineStart.ToArray(), new string[] { "EndEvent" }, 0, true);
            if (eventbody != null)
            {
                isNewEvent = false;

                //Get event body inside event header and endevent
                string endEventName = eventName[eventName.Length - 1];
                // The body starts after the first case-insensitive match of the last name part and
                // ends at the first endevent; e.g. "Event Refresh\r\n x = 1\r\nEndEvent" gives
                // "\r\n x = 1\r\n".
                int startEventBodyIndex = eventbody.ToLower().IndexOf(endEventName.ToLower());
                startEventBodyIndex += endEventName.Length;
                int endEventBodyIndex = eventbody.ToLower().IndexOf("endevent");

                if (startEventBodyIndex != -1 && endEventBodyIndex != -1)
                {
                    // Earlier generated blocks are removed from the old body before it is copied.
                    BasicParser bodyParser = new BasicParser(eventbody.Substring(startEventBodyIndex, endEventBodyIndex - startEventBodyIndex));
                    DeleteGeneratedBlocks(bodyParser, parameters);
                    string eventbodyCode = bodyParser.Text;

                    //Skip if no code
                    if (eventbodyCode.Trim() != string.Empty)
                    {
                        // Remove useless begin and end new line chars
                        eventbodyCode = eventbodyCode.TrimStart(System.Environment.NewLine.ToCharArray());
                        // Trimming strips any run of CR and LF at both ends, so repeated updates
                        // do not pile up blank lines around the kept body.
                        eventbodyCode = eventbodyCode.TrimEnd(System.Environment.NewLine.ToCharArray());

                        eventBlock.AppendLine(eventbodyCode);
                    }
                }
            }

            // AtTheEnd places the generated block after the kept body. EndOfPrimaryKeyLoad matches
            // neither branch, so the event gets no generated block.
            if (parameters.CodePosition == CodePosition.AtTheEnd)
            {
                eventBlock.AppendLine(TextFunctions.Indent(parameters.GeneratedMarkerStart, 1));
                eventBlock.AppendLine(TextFunctions.Indent(eventCode, 1));
                eventBlock.AppendLine(TextFunctions.Indent(parameters.GeneratedMarkerEnd, 1));
            }

            eventBlock.Append("EndEvent");

            //Add event code
            if (isNewEvent)
            {
                // A new event is inserted at the top of the source with a trailing newline; an
                // existing one is replaced in place.
                eventBlock.Append(System.Environment.NewLine);
                parser.InsertBefore(0, eventBlock.ToString());
            }
            else
            {
                parser.ReplaceBlock(lineStart.ToArray(), new string[] { "EndEvent" }, eventBlock.ToString());
            }
        }

        /// <summary>
        /// Calls DeleteBlock repeatedly until it returns false, removing one marker pair per call.
        /// </summary>
        public static void DeleteGeneratedBlocks(BasicParser parser, UpdateObjectParameters parameters)
        {
            bool loop = true;
            string code = parser.Text;
            while (loop == true)
            {
                loop = parser.DeleteBlock(new string[] { parameters.GeneratedMarkerStart }, new string[] { parameters.GeneratedMarkerEnd });
            }
        }
    }

    /// <summary>
    /// Fixed at construction. The markers must match those used when the code was first written;
    /// otherwise old blocks are not found and stay alongside new ones.
    /// </summary>
    public class UpdateObjectParameters
    {
        private string m_GeneratedMarkerStart = "";
        private string m_GeneratedMarkerEnd = "";
        private UpdateObject.CodePosition m_CodePosition = UpdateObject.CodePosition.First;

        public UpdateObjectParameters(string generatedMarkerStart, string generatedMarkerEnd, UpdateObject.CodePosition codePosition)
        {
            this.m_GeneratedMarkerStart = generatedMarkerStart;
            this.m_GeneratedMarkerEnd = generatedMarkerEnd;
            this.m_CodePosition = codePosition;
        }

        public string GeneratedMarkerStart
        {
            get { return this.m_GeneratedMarkerStart; }
        }

        public string GeneratedMarkerEnd
        {
            get { return this.m_GeneratedMarkerEnd; }
        }

        public UpdateObject.CodePosition CodePosition
        {
            get { return this.m_CodePosition; }
        }
    }
}
