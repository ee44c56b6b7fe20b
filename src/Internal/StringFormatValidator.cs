using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace ResXFileCodeGenerator.Internal
{
    internal static class StringFormatValidator
    {
        // These values must be kept in sync with the named group ordered values
        // below in formatSyntax.
        private enum FormatSyntaxGroup
        {
            /// <summary>
            /// Only named groups capture in formatSyntax, so they are numbered from 1 in order of
            /// appearance.
            /// </summary>
            Index = 1,
            Error
        }

        // $exclude$ appear anywhere (typically in comments field) will cause StringFormatValidator logic to ignore
        // this resource (IGNORE CASE).
        private const string excludeFormatValidation = @"\$exclude\$";

        // Breakdown of formatSyntax:
        // [^{}]+                   Anything other than { or } repeated at least once. Match a text
        //                          string as long as it does not include '{' or '}'.
        // {{                       Escaped '{' character. Match an escaped '{'.
        // }}                       Escaped '}' character. Match an escaped '}'.
        // (?<Index>                Match a group of characters representing an index item.
        // {(?<Index>\d+)           Match a single '{' immediately followed by its Index value. The Index
        //                          value matches any number of digits.
        // (?:,[+-]?\d+)?           An optional trailing alignment value. It cannot have any leading
        //                          whitespace, and optionally starts with '-' or '+'.
        // (?::[^{}]+)?             An optional format specifier. If present, we match the specifier
        //                          until we read the first '}' char.
        // }                        Match the end of the construct with a single '}' char.
        // (?<Error>[{}])           If all of the above fail, match any single '{' or '}' char.
        private const string formatSyntax = @"[^{}]+|{{|}}|" +
                                            @"{(?<Index>\d+)(?:,[+-]?\d+)?(?::[^{}]+)?}|" +
                                            @"(?<Error>[{}])";

        // These values must be kept in sync with the named group ordered values
        // below in paramSyntax.
        private enum ParamSyntaxGroup
        {
            /// <summary>
            /// Numbered in order of appearance in paramSyntax: End 1, Comment 2, Type 3, Name 4,
            /// Error 5, xmlComment 6. The group is spelled xmlComment but is read only by number.
            /// </summary>
            End = 1,
            Comment,
            Type,
            Name,
            Error,
            XmlComment,
        }

        // Breakdown of paramSyntax:
        // \s*                      Match any leading whitespaces.
        // (?<End>$)                Match the end of the multiline string comments.
        // (?<Comment>)             Match a comment.
        // (?<Type>)                Match the type specifier.
        // (?<Name>)                Match the parameter name.
        // (?<Error>)               If all of the above fail, match the shortest string ending with
        //                          a comma, end of line, or end of the multiline comments.
        // (?<xmlComment>)          Optionally match xml comments.
        // (?://.*)?                Optionally match // comments at the end of the line.
        // \s*                      Match any trailing whitespaces.
        private const string paramSyntax = @"\s*(?:(?<End>$)|" +
                                    @"(?<Comment>//.*)|" +
                                    @"(?:(?:(?:(?<Type>@?[a-zA-Z][a-zA-Z0-9]*)\s+(?<Name>@?[a-zA-Z_][a-zA-Z0-9_]*))|(?<Error>.*?))\s*" +
                                    @"(?:,|\n|\r|(?:///(?<xmlComment>.*))|(?://.*)|\s*$)))";

        public static int Validate(string resName, string format, string resStringComments)
        {
            if (resName == null || format == null)
            {
                throw new ArgumentNullException(resName == null ? "resName" : "format");
            }

            // "$exclude$" anywhere in the comments, in any case, skips all checks and reports zero
            // arguments.
            if (ExcludeFormatValidation(resStringComments))
                return 0;

            List<int> args = new List<int>();
            // Every character of format falls in some alternative, so the matches cover the whole
            // string and a lone brace always surfaces as an Error match.
            Regex r = new Regex(formatSyntax, RegexOptions.Compiled);
            MatchCollection matches = r.Matches(format);

            // The first stray brace ends the loop, because FormatError always throws.
            for (int i = 0; i < matches.Count; i++)
            {
                GroupCollection gc = matches[i].Groups;
                if (gc[(int)FormatSyntaxGroup.Index].Success)
                {
                    // X from the format spec {X,Y:F} which can be in any decimal format.
                    int index = int.Parse(gc[(int)FormatSyntaxGroup.Index].Value, NumberStyles.Integer);
                    // Add this index to the list.
                    if (!args.Contains(index))
                    {
                        // A repeated index is stored once, so "{1} {0} {1}" returns 2.
                        args.Add(index);
                    }
                }
                else if (gc[(int)FormatSyntaxGroup.Error].Success)
                {
                    // Found { or }.
                    FormatError(resName, matches, i);
                }
            }

            // Check that indexes range from 0 to count - 1.
            args.Sort();
            for (int i = 0; i < args.Count; i++)
            {
                // After sorting, every position must hold its own value, so indexes run from 0 to
                // n-1 without gaps: "{0} {2}" sorts to [0, 2] and fails at position 1.
                if (i != args[i])
                {
                    // Index is out of range, report error.
                    throw new FormatException(String.Format(
                        CultureInfo.CurrentUICulture,
                        Strings.FormatIndexOutOfRange,
                        resName));
                }
            }

            return args.Count;
        }

        /// <summary>
        /// Reads one typed parameter per comma- or line-separated entry, in declaration order.
        /// Null, empty or excluded comments give an empty array.
        /// </summary>
        public static ParamInfo[] ParseParamInfo(string resName, string resStringComments)
        {
            var parameters = new List<ParamInfo>();

            if (ExcludeFormatValidation(resStringComments))
                return parameters.ToArray();

            // Process comments to look for the parameters to genrate methods.
            // Example:
            //      int Param1,
            //      string Param2,
            //      DateTime param3

            if (!String.IsNullOrEmpty(resStringComments))
            {
                Regex r = new Regex(paramSyntax, RegexOptions.Compiled);
                MatchCollection matches = r.Matches(resStringComments);

                // Each match consumes one entry plus its separator. Every alternative sets End,
                // Comment, Error or both Type and Name, so the final branch fires only if the
                // pattern and the group enum drift apart.
                foreach (Match m in matches)
                {
                    // A non-blank entry that is not exactly a type and a name, such as "int" alone
                    // or "int a b", is captured here.
                    if (m.Groups[(int)ParamSyntaxGroup.Error].Success)
                    {
                        // This parameter failed to match this regular expression.
                        throw new FormatException(String.Format(
                            CultureInfo.CurrentUICulture,
                            Strings.InvalidParamSyntax,
                            resName,
                            m.Groups[(int)ParamSyntaxGroup.Error].Value));
                    }
                    else if (m.Groups[(int)ParamSyntaxGroup.Type].Success &&
                        m.Groups[(int)ParamSyntaxGroup.Name].Success)
                    {
                        // Named group "Type" and "Name" captured. 
                        ParamInfo param = new ParamInfo()
                        {
                            ParamType = ConvertToFundamentalType(m.Groups[(int)ParamSyntaxGroup.Type].Value),
                            ParamName = m.Groups[(int)ParamSyntaxGroup.Name].Value,
                        };

                        // Text after "///" on the same line becomes the parameter's doc comment,
                        // as in "int count /// items to show".
                        if (m.Groups[(int)ParamSyntaxGroup.XmlComment].Success)
                        {
                            param.ParamComments = m.Groups[(int)ParamSyntaxGroup.XmlComment].Value;
                        }

                        parameters.Add(param);
                    }
                    else if (!m.Groups[(int)ParamSyntaxGroup.End].Success &&
                        !m.Groups[(int)ParamSyntaxGroup.Comment].Success)
                    {
                        // Something is wrong. Either End/Comment can be captured, or both Type/Name captured.
                        throw new Exception(
                            "Internal error in StringFormatValidator.ParseParamInfo while parsing:\n" +
                            resStringComments);
                    }
                }
            }

            return parameters.ToArray();
        }

        /// <summary>
        /// Basic type mapping that takes the type name parsed from comments to the system type.
        /// </summary>
        private static Type ConvertToFundamentalType(string typeName)
        {
            // Matching ignores case, so "Int" and "INT" both give int. Any other name throws.
            var typeNameLowercase = typeName.ToLower();
            switch (typeNameLowercase)
            {
                case "string": return typeof(string);
                case "int": return typeof(int);
                case "long": return typeof(long);
                case "bool": return typeof(bool);
                case "char": return typeof(char);
                case "byte": return typeof(byte);
                case "float": return typeof(float);
                case "double": return typeof(double);
                case "decimal": return typeof(decimal);
                case "short": return typeof(short);
                case "sbyte": return typeof(sbyte);
                case "ushort": return typeof(ushort);
                case "uint": return typeof(uint);
                case "ulong": return typeof(ulong);
                default:    // Type name not recognized.
                    throw new FormatException(String.Format(
                           CultureInfo.CurrentUICulture,
                           Strings.InvalidFormatStringType,
                           typeName));
            }
        }

        /// <summary>
        /// Always throws, naming the resource, the character offset of the stray brace and the
        /// neighbouring matches. For "a{b" the offset is 1, with Before "a", Error "{" and After
        /// "b".
        /// </summary>
        private static void FormatError(string resName, MatchCollection matches, int i)
        {
            GroupCollection gc = matches[i].Groups;
            StringBuilder msg = new StringBuilder();

            msg.AppendFormat(
                CultureInfo.CurrentUICulture,
                Strings.InvalidFormatString,
                resName,
                gc[(int)FormatSyntaxGroup.Error].Index);

            StringBuilder header = new StringBuilder(Strings.InvalidFormatString_Header);
            StringBuilder detail = new StringBuilder();
            bool appendDetail = false;

            if (i > 0)
            {
                detail.Append("\nBefore: ");
                detail.Append(matches[i - 1].Value);
                header.Append(matches[i - 1].Value);
                appendDetail = true;
            }
            detail.Append("\nError: ");
            detail.Append(matches[i].Value);
            header.Append(matches[i].Value);

            if (i < matches.Count - 1)
            {
                detail.Append("\nAfter: ");
                detail.Append(matches[i + 1].Value);
                header.Append(matches[i + 1].Value);
                appendDetail = true;
            }

            if (appendDetail)
            {
                msg.Append(header);
                msg.Append(detail);
            }
            else
            {
                // With no neighbour, as for a format that is just "{", the message ends with a
                // period instead of context.
                msg.Append(".");
            }

            throw new FormatException(msg.ToString());
        }

        private static bool ExcludeFormatValidation(string resStringComments)
        {
            if (resStringComments == null)
                return false;

            // The dollar signs are escaped, so this matches the literal text "$exclude$".
            Regex r = new Regex(excludeFormatValidation, (RegexOptions.IgnoreCase | RegexOptions.Compiled));
            Match m = r.Match(resStringComments);
            return m.Success;
        }
    }
}
