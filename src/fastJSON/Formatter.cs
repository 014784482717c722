/*
 * Reformats compact JSON text with line breaks and indentation. PrettyPrint scans the characters
 * once, copying quoted strings unchanged, and calls AppendIndent with a running depth.
 * DatasetSchema is a plain data holder that the formatter does not use.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace fastJSON
{
    public sealed class DatasetSchema
    {
        public string Name;
        public List<string> Info;
    }

    internal static class Formatter
    {
        public static string Indent = "   ";

        public static void AppendIndent(StringBuilder sb, int count)
        {
            // A zero or negative count appends nothing, so extra closing brackets do not throw
            // here.
            for (; count > 0; --count)
                sb.Append(Indent);
        }


        #region [   p u b l i c   / p r i v a t e   m e t h o d s   ]

        public static string PrettyPrint(string input)
        {
            StringBuilder sb = new StringBuilder();
            int tabCount = 0;
            int stringLen = input.Length;
            char[] chars = input.ToCharArray();
            for (int i = 0; i < stringLen; ++i)
            {
                char c = chars[i];

                // Characters inside quotes, escapes included, are copied unchanged, so braces,
                // commas and spaces in strings are not formatted; the loop stops on the closing
                // quote, which the switch then appends.
                if (c == '"')
                { /* Skip string*/
                    bool skip = true;
                    while (skip)
                    {
                        sb.Append(c);
                        c = chars[++i];
                        // A backslash copies the next character too, so an escaped quote does not
                        // end the string.
                        if (c == '\\')
                        {
                            sb.Append(c);
                            c = chars[++i];
                        }
                        else if (c == '"')
                            skip = false;
                    }
                }

                // Example: {"a":1} becomes an opening brace, a newline, three spaces, "a" : 1, a
                // newline and a closing brace.
                switch (c)
                {
                    case '{':
                    case '[':
                        sb.Append(c);
                        sb.AppendLine();
                        AppendIndent(sb, ++tabCount);
                        break;

                    case '}':
                    case ']':
                        sb.AppendLine();
                        AppendIndent(sb, --tabCount);
                        sb.Append(c);
                        break;

                    case ',':
                        sb.Append(c);
                        sb.AppendLine();
                        AppendIndent(sb, tabCount);
                        break;

                    case ':':
                        sb.Append(" : ");
                        break;

                    default:
                        // Whitespace outside strings is dropped, so input that is already indented
                        // is laid out again from scratch.
                        if (!char.IsWhiteSpace(c))
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        #endregion
    }
}
