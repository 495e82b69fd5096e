using System;
using System.Collections;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Clase que parsea los codigos de comandos que se encuentran dentro de una programa.
    /// </summary>
    public class CommandCode
    {
        #region Constructor
        public CommandCode()
        {

        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns whether the command occurs outside comments. The rewritten code goes to the out
        /// parameter whether or not the command was found.
        /// </summary>
        public static bool Parse(string loadOriginalCode, string command, string loadReplace, out string loadParsedCode)
        {
            loadParsedCode = Parse(loadOriginalCode, command ,loadReplace);
            return CheckCommandExistance(loadOriginalCode, command);
        }

        /// <summary>
        /// Replaces occurrences of the command outside comments with commandReplace, matching
        /// case-insensitively. Comments are first masked by wrapping the command in brackets inside
        /// them, so the searches below skip those occurrences; the brackets are removed at the end.
        /// Example: with "Load", "x Load y //Load" becomes "x NEW y //Load".
        /// </summary>
        public static string Parse(string originalCode, string command, string commandReplace)
        {
            string retval = "";
            string command_lower = command.ToLower();
            string parsedLoad = "";
            string parsedLoad_Lower = "";
            parsedLoad = MaskComments(originalCode, command);
            parsedLoad_Lower = parsedLoad.ToLower();
            retval = parsedLoad;
            int position; 

            //Verifica si el command se encuentra al principio del programa.
            //Si es asi, concatena el codigo de replace con el codigo sin comentarios parseado
            //desde la posicion en que finaliza el command hasta el final del load
            if(parsedLoad_Lower.IndexOf(command_lower) == 0)
            {
                // This is the length of the text after the leading command, so Substring takes
                // everything from there to the end.
                position = parsedLoad_Lower.Length - command_lower.Length;
                retval = commandReplace + retval.Substring(command_lower.Length, position);
            }

            //Verifica que el command este al final del programa.
            bool exceptionGallery = false;
            int commandPos = 0;
            // IndexOf returns the first occurrence, so this holds only when the first occurrence
            // is also the one that ends the code.
            if(parsedLoad_Lower.IndexOf(command_lower) > 0 && parsedLoad_Lower.IndexOf(command_lower) == parsedLoad_Lower.Length - command_lower.Length)
            {
                commandPos = parsedLoad_Lower.Length - command_lower.Length;
                exceptionGallery = true;
            }

            	if (exceptionGallery)
            {
                //Si existe el comando, concatena el codigo de replace con el codigo sin comentarios parseado
                //desde la posicion 0 
                retval = retval.Substring(0, commandPos);
                retval += commandReplace;
            }

            //Verifica la existencia del comando dentro del programa
            if(HasInternalCommand(parsedLoad_Lower, command, 0))
            {
                //Si existe el command, retorna el codigo pasado en el load original
                //pero reemplaza el codigo de todos los comandos que encuentre por
                //la cadena commandReplace
                retval = ReplaceInternalCommand(retval, command, commandReplace);
            }
            
            // Removes the brackets that were added to commands inside comments.
            retval = UnMaskComments(retval, command);

            return retval;
        }

        /// <summary>
        /// True when the command, outside comments, ends the code after a space, tab or CRLF, or
        /// appears delimited after index 0. A match only at index 0 is not counted.
        /// </summary>
        public static bool CheckCommandExistance(string commandOriginalCode, string command)
        {
            string command_lower = command.ToLower();
            string noCommentLoad = EraseComments(commandOriginalCode);
            string noCommentLoad_lower = noCommentLoad.ToLower();
            bool internalCommand = HasInternalCommand(noCommentLoad_lower, command, 0);
            
            // Example: "do Load" has length 7, and " load" is found at 2, which equals 7 - 4 - 1.
            if(noCommentLoad_lower.IndexOf(" " + command_lower) > 0 && noCommentLoad_lower.IndexOf(" " + command_lower) == noCommentLoad_lower.Length - command_lower.Length - 1)
            {
                return true;
            }
            
            if (noCommentLoad_lower.IndexOf("\t" + command_lower) > 0 && noCommentLoad_lower.LastIndexOf("\t" + command_lower) == noCommentLoad_lower.Length - command_lower.Length - 1)
            {
                return true;
            }
            
            // The CRLF case subtracts 2 because the separator is two characters.
            if (noCommentLoad_lower.IndexOf("\r\n" + command_lower) > 0 && noCommentLoad_lower.IndexOf("\r\n" + command_lower) == noCommentLoad_lower.Length - command_lower.Length - 2)
            {
                return true;
            }

            if(internalCommand)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same end-of-code rules as CheckCommandExistance. The inner test instead looks
        /// for the text quoted with " or '.
        /// </summary>
        public static bool CheckLiteralExistance(string literalOriginalCode, string literal)
        {
            string literal_lower = literal.ToLower();
            string noCommentLoad = EraseComments(literalOriginalCode);
            string noCommentLoad_lower = noCommentLoad.ToLower();
            bool internalCommand = HasInternalLiteral(noCommentLoad_lower, literal, 0);
            
            if(noCommentLoad_lower.IndexOf(" " + literal_lower) > 0 && noCommentLoad_lower.IndexOf(" " + literal_lower) == noCommentLoad_lower.Length - literal_lower.Length - 1)
            {
                return true;
            }
            
            if (noCommentLoad_lower.IndexOf("\t" + literal_lower) > 0 && noCommentLoad_lower.LastIndexOf("\t" + literal_lower) == noCommentLoad_lower.Length - literal_lower.Length - 1)
            {
                return true;
            }
            
            if (noCommentLoad_lower.IndexOf("\r\n" + literal_lower) > 0 && noCommentLoad_lower.IndexOf("\r\n" + literal_lower) == noCommentLoad_lower.Length - literal_lower.Length - 2)
            {
                return true;
            }

            if (internalCommand)
            {
                return true;
            }
            
            return false;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Replaces each delimited occurrence while keeping its leading and trailing delimiter.
        /// Searching resumes after the inserted text, so a replacement that contains the command is
        /// not matched again at the same spot.
        /// </summary>
        private static string ReplaceInternalCommand(string loadOriginalCode, string command, string replaceCode)
        {
            string retval = loadOriginalCode;
            string strButtonCode_Before = "";
            string strButtonCode_After = "";
            string strCommandCode = "";
            int lastPosition = 0;
            int positionSearch = 0;

            while(HasInternalCommand(retval, command, lastPosition))
            {
                ReturnFirstCommand(retval, command, lastPosition, out strCommandCode, out positionSearch);
                strButtonCode_Before = retval.Substring(0, positionSearch);
                strButtonCode_After = retval.Substring(positionSearch + strCommandCode.Length);

                // The target begins with one delimiter, so leadingDelimiter is that delimiter and
                // trailingDelimiter is the trailing one. Targets are lowercase, which is why the
                // command is lowered here.
                string leadingDelimiter = strCommandCode.Substring(0, strCommandCode.IndexOf(command.ToLower()));
                string trailingDelimiter = strCommandCode.Substring(leadingDelimiter.Length + command.Length);

                string code = leadingDelimiter + replaceCode + trailingDelimiter;

                retval = strButtonCode_Before + code + strButtonCode_After;
                lastPosition = positionSearch + replaceCode.Length;
            }

            return retval;
        }

        /// <summary>
        /// A match starting at index 0 is not counted.
        /// </summary>
        private static bool HasInternalCommand(string commandCode, string command, int positionSearch)
        {
            commandCode = commandCode.ToLower();
            foreach(string s in LoadCommandTargets(command))
            {
                if(commandCode.IndexOf(s, positionSearch) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool HasInternalLiteral(string commandCode, string command, int positionSearch)
        {
            commandCode = commandCode.ToLower();
            foreach(string s in LoadLiteralTargets(command))
            {
                if(commandCode.IndexOf(s, positionSearch) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the earliest target match at or after lastPosition. When nothing matches,
        /// targetLoad stays empty and nextPosition is the text length.
        /// </summary>
        private static void ReturnFirstCommand(string loadParsedCode, string command, int lastPosition, out string targetLoad, out int nextPosition)
        {
            string sLoadParsedCodeLower = loadParsedCode.ToLower();
            targetLoad = "";
            nextPosition = sLoadParsedCodeLower.Length;
            foreach(string s in LoadCommandTargets(command))
            {
                int num = sLoadParsedCodeLower.IndexOf(s, lastPosition);
                if((num > 0) && (num < nextPosition))
                {
                    nextPosition = num;
                    targetLoad = s;
                }
            }
        }

        /// <summary>
        /// Covers every pair of a leading delimiter (space, CR, LF, tab, comma, "(" or "&gt;") and
        /// a trailing one (space, CR, LF, tab, period, comma, ")" or "&lt;"). That gives 7 × 8 = 56
        /// targets.
        /// </summary>
        private static ArrayList LoadCommandTargets(string command)
        {
            string sCommandLower = command.ToLower();
            ArrayList retList = new ArrayList();
            retList.Add(" " + sCommandLower + " ");
            retList.Add(" " + sCommandLower + "\r");
            retList.Add(" " + sCommandLower + "\t");
            retList.Add(" " + sCommandLower + ".");
            retList.Add(" " + sCommandLower + ",");
            retList.Add(" " + sCommandLower + ")");
            retList.Add(" " + sCommandLower + "<");
            retList.Add(" " + sCommandLower + "\n");
            retList.Add("\r" + sCommandLower + " ");
            retList.Add("\r" + sCommandLower + "\r");
            retList.Add("\r" + sCommandLower + "\t");
            retList.Add("\r" + sCommandLower + ".");
            retList.Add("\r" + sCommandLower + ",");
            retList.Add("\r" + sCommandLower + ")");
            retList.Add("\r" + sCommandLower + "<");
            retList.Add("\r" + sCommandLower + "\n");
            retList.Add("\n" + sCommandLower + " ");
            retList.Add("\n" + sCommandLower + "\r");
            retList.Add("\n" + sCommandLower + "\t");
            retList.Add("\n" + sCommandLower + ".");
            retList.Add("\n" + sCommandLower + ",");
            retList.Add("\n" + sCommandLower + ")");
            retList.Add("\n" + sCommandLower + "<");
            retList.Add("\n" + sCommandLower + "\n");
            retList.Add("\t" + sCommandLower + " ");
            retList.Add("\t" + sCommandLower + "\r");
            retList.Add("\t" + sCommandLower + "\t");
            retList.Add("\t" + sCommandLower + ".");
            retList.Add("\t" + sCommandLower + ",");
            retList.Add("\t" + sCommandLower + ")");
            retList.Add("\t" + sCommandLower + "<");
            retList.Add("\t" + sCommandLower + "\n");
            retList.Add("," + sCommandLower + " ");
            retList.Add("," + sCommandLower + "\r");
            retList.Add("," + sCommandLower + "\t");
            retList.Add("," + sCommandLower + ".");
            retList.Add("," + sCommandLower + ",");
            retList.Add("," + sCommandLower + ")");
            retList.Add("," + sCommandLower + "<");
            retList.Add("," + sCommandLower + "\n");
            retList.Add("(" + sCommandLower + " ");
            retList.Add("(" + sCommandLower + "\r");
            retList.Add("(" + sCommandLower + "\t");
            retList.Add("(" + sCommandLower + ".");
            retList.Add("(" + sCommandLower + ",");
            retList.Add("(" + sCommandLower + ")");
            retList.Add("(" + sCommandLower + "<");
            retList.Add("(" + sCommandLower + "\n");
            retList.Add(">" + sCommandLower + " ");
            retList.Add(">" + sCommandLower + "\r");
            retList.Add(">" + sCommandLower + "\t");
            retList.Add(">" + sCommandLower + ".");
            retList.Add(">" + sCommandLower + ",");
            retList.Add(">" + sCommandLower + ")");
            retList.Add(">" + sCommandLower + "<");
            retList.Add(">" + sCommandLower + "\n");
            return retList;
        }
        /// <summary>
        /// The literal forms are the text in double quotes or in single quotes.
        /// </summary>
        private static ArrayList LoadLiteralTargets(string command)
        {
            string sCommandLower = command.ToLower();
            ArrayList retList = new ArrayList();
            retList.Add("\"" + sCommandLower + "\"");
            retList.Add("'" + sCommandLower + "'");
            return retList;
        }

        private static string EraseComments(string loadOriginalCode)
        {
            string noCommentLineLoad = EraseTypeComments(loadOriginalCode, "//", "\r\n", false);
            return EraseTypeComments(noCommentLineLoad, "/*", "*/", true);
        }

        /// <summary>
        /// A comment starting at index 0 is kept, since the loop requires nextStart &gt; 0. An
        /// unterminated comment drops everything from its start to the end of the code.
        /// </summary>
        private static string EraseTypeComments(string commandCode, string startComment, string endComment, bool eraseEnd)
        {
            string retstring = "";
            int startPosition = 0;
            int nextStart = commandCode.IndexOf(startComment, 0);
            int nextEnd = 0;
            int lenght = 0;
            bool end = false;

            while (nextStart > 0 && !end)
            {
                lenght = nextStart - startPosition;
                retstring += commandCode.Substring(startPosition, lenght);
                nextEnd = commandCode.IndexOf(endComment, nextStart);

                if (nextEnd > 0)
                {
                    startPosition = nextEnd + (eraseEnd ? endComment.Length : 0);
                    nextStart = commandCode.IndexOf(startComment, nextEnd);
                }
                else
                {
                    end = true;
                }
            }

            if (!end)
            {
                lenght = commandCode.Length - startPosition;
                retstring += commandCode.Substring(startPosition, lenght);
            }

            return retstring;
        }

        //Devuelve un load que tiene todos los comentarios enmascarados
        private static string MaskComments(string loadOriginalCode, string command)
        {
            string retstring = loadOriginalCode;

            ArrayList comments = new ArrayList();

            //Type of comments
            //[comment start, comment end, include end comment]
            ArrayList lineComments = new ArrayList();
            lineComments.Add("//");
            lineComments.Add("\r\n");
            lineComments.Add(false);
            comments.Add(lineComments);

            ArrayList blockComments = new ArrayList();
            blockComments.Add("/*");
            blockComments.Add("*/");
            blockComments.Add(true);
            comments.Add(blockComments);

            return MaskTypeComments(retstring, command , comments);
        }

        /// <summary>
        /// Walks the comments in order of appearance, whichever type comes first. Code between
        /// comments is copied unchanged, and each comment passes through MaskCommand. An
        /// unterminated comment runs to the end of the code.
        /// </summary>
        private static string MaskTypeComments(string commandCode, string command, ArrayList comments)
        {
            string retstring = "";
            int startPosition = 0;

            string next = "";
            bool endInclusive = false;
            int firstPos = -1;

            foreach(ArrayList comment in comments) //Lista de comentarios
            {
                int pos = commandCode.IndexOf((string)comment[0], 0);
                if (pos > 0)
                {
                    if (pos < firstPos || firstPos == -1)
                    {
                        firstPos = pos;
                        next = (string)comment[1];
                        endInclusive = (bool)comment[2];
                    }
                }
            }
            int nextStart = firstPos;
            int nextEnd = 0;
            int lenght = 0;
            bool end = false;

            while (nextStart > 0 && !end)
            {
                lenght = nextStart - startPosition;
                retstring += commandCode.Substring(startPosition, lenght);
                nextEnd = commandCode.IndexOf(next, nextStart);

                string strComment = "";
                if(nextEnd > 0)
                {
                    int inclPos = nextEnd + (endInclusive ? next.Length : 0);
                    lenght = inclPos - nextStart;
                    strComment = commandCode.Substring(nextStart, lenght);
                    startPosition = nextEnd + (endInclusive ? next.Length : 0);
                    nextStart = -1;
                    foreach(ArrayList comment in comments) //Lista de comentarios
                    {
                        int pos = commandCode.IndexOf((string)comment[0], nextEnd);
                        if (pos > 0)
                        {
                            if (pos < nextStart || nextStart == -1)
                            {
                                nextStart = pos;
                                next = (string)comment[1];
                                endInclusive = (bool)comment[2];
                            }
                        }
                    }
                }
                else
                {
                    end = true;
                    lenght = commandCode.Length - nextStart;
                    strComment = commandCode.Substring(nextStart, lenght);
                }
                retstring += MaskCommand(strComment, command);
            }

            if (!end)
            {
                lenght = commandCode.Length - startPosition;
                retstring += commandCode.Substring(startPosition, lenght);
            }
            return retstring;
        }

        /// <summary>
        /// Enmascara el command que se pasa por parametro del codigo del programa que tambien
        /// es recibido como parametro
        /// </summary>
        /// <param name="originalCode">Codigo sobre el que se desea enmascarar el comando</param>
        /// <param name="command">Comando que se desea enmascarar</param>
        /// <returns>Codigo parseado</returns>
        private static string MaskCommand(string originalCode, string command)
        {
            string lowerCommand = command.ToLower();
            string lowerOriginal = originalCode.ToLower();
            int startPosition = 0;
            int positionFound = lowerOriginal.IndexOf(lowerCommand, startPosition);
            string retstring = "";

            while (positionFound > 0)
            {
                int lenght = positionFound - startPosition;
                retstring += originalCode.Substring(startPosition, lenght) + "[" + originalCode.Substring(positionFound, lowerCommand.Length) + "]";
                startPosition = positionFound + lowerCommand.Length;
                positionFound = lowerOriginal.IndexOf(lowerCommand, startPosition);
            }

            retstring += originalCode.Substring(startPosition);
            return retstring;
        }

        /// <summary>
        /// Quita todos los comentarios enmascarados de un load
        /// </summary>
        /// <param name="loadOriginalCode">Load que tiene los comentarios enmascarados</param>
        /// <returns>Codigo parseado</returns>
        private static string UnMaskComments(string loadOriginalCode, string command)
        {
            string retstring = loadOriginalCode;

            ArrayList comments = new ArrayList();

            //Type of comments

            //[comment start, comment end, include end comment]
            ArrayList lineComments = new ArrayList();
            lineComments.Add("//");
            lineComments.Add("\r\n");
            lineComments.Add(false);

            comments.Add(lineComments);

            ArrayList blockComments = new ArrayList();
            blockComments.Add("/*");
            blockComments.Add("*/");
            blockComments.Add(true);

            comments.Add(blockComments);

            return UnMaskTypeComments(retstring, command, comments);
        }

        /// <summary>
        /// Mirrors MaskTypeComments, finding the same comments in the same order so each bracketed
        /// command is restored.
        /// </summary>
        private static string UnMaskTypeComments(string commandCode, string command, ArrayList comments)
        {
            string retstring = "";
            int startPosition = 0;

            string next = "";
            bool endInclusive = false;
            int firstPos = -1;
            foreach(ArrayList comment in comments) //Lista de comentarios
            {
                int pos = commandCode.IndexOf((string)comment[0], 0);
                if (pos > 0)
                {
                    if (pos < firstPos || firstPos == -1)
                    {
                        firstPos = pos;
                        next = (string)comment[1];
                        endInclusive = (bool)comment[2];
                    }
                }
            }
            int nextStart = firstPos;
            int nextEnd = 0;
            int lenght = 0;
            bool end = false;

            while (nextStart > 0 && !end)
            {
                lenght = nextStart - startPosition;
                retstring += commandCode.Substring(startPosition, lenght);
                nextEnd = commandCode.IndexOf(next, nextStart);

                string strComment = "";
                if(nextEnd > 0)
                {
                    int inclPos = nextEnd + (endInclusive ? next.Length : 0);
                    lenght = inclPos - nextStart;
                    strComment = commandCode.Substring(nextStart, lenght);
                    startPosition = nextEnd + (endInclusive ? next.Length : 0);
                    nextStart = -1;
                    foreach(ArrayList comment in comments) //Lista de comentarios
                    {
                        int pos = commandCode.IndexOf((string)comment[0], nextEnd);
                        if (pos > 0)
                        {
                            if (pos < nextStart || nextStart == -1)
                            {
                                nextStart = pos;
                                next = (string)comment[1];
                                endInclusive = (bool)comment[2];
                            }
                        }
                    }
                }
                else
                {
                    end = true;
                    lenght = commandCode.Length - nextStart;
                    strComment = commandCode.Substring(nextStart, lenght);
                }
                retstring += UnMaskCommand(strComment, command);
            }

            if (!end)
            {
                lenght = commandCode.Length - startPosition;
                retstring += commandCode.Substring(startPosition, lenght);
            }
            return retstring;
        }

        /// <summary>
        /// Quita la mascara de enmascarado del comando que recibe como parametro del codigo
        /// parseado que tambien es recibido por parametro
        /// </summary>
        /// <param name="originalCode">Codigo enmascarado sobre el que se desea quitar la mascara al comando</param>
        /// <returns>Codigo parseado</returns>
        private static string UnMaskCommand(string originalCode, string command)
        {
            string lowerCommand = command.ToLower();
            string lowerOriginal = originalCode.ToLower();
            int startPosition = 0;
            int positionFound = lowerOriginal.IndexOf("[" + lowerCommand + "]", startPosition);
            string retstring = "";

            while (positionFound > 0)
            {
                int lenght = positionFound - startPosition;
                // Skips the opening bracket. The +2 below steps past both brackets.
                retstring += originalCode.Substring(startPosition, lenght) + originalCode.Substring(positionFound + 1, lowerCommand.Length);
                startPosition = positionFound + lowerCommand.Length + 2;
                positionFound = lowerOriginal.IndexOf("[" + lowerCommand + "]", startPosition);
            }

            retstring += originalCode.Substring(startPosition);
            return retstring;
        }
        #endregion
    }
}
