using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Elsalix.PowerView.Common
{
    public class ArgumentsParser
    {
        // Variables  
        private StringDictionary Parameters;

        // Constructor  
        public ArgumentsParser(string[] Args)
        {
            // Initialise values  
            Parameters = new StringDictionary( );
            // Splits on a leading "-", "--" or "/" and on "=" or ":". With at most three parts,
            // "/p:a:b" gives "", "p" and "a:b", so later separators stay in the value.
            Regex Spliter = new Regex(@"^-{1,2}|^/|=|:",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Strips one optional quote of either kind at each end; the two quotes need not match.
            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;

            // Valid parameters forms:  
            // {-,/,--}param{ ,=,:}((",')value(",'))  
            // Examples:   
            // -param1 value1 --param2 /param3:"Test-:-work"   
            //   /param4=happy -param5 '--=nice=--'  
            foreach (string Txt in Args)
            {
                // Look for new parameters (-,/ or --) and a  
                // possible enclosed value (=,:)  
                // A token without a leading "-" or "/" is the value of a waiting parameter.
                if (Parameter != null && !Txt.StartsWith("-") && !Txt.StartsWith("/"))
                    Parts = new string[] { Txt };
                else
                    Parts = Spliter.Split(Txt, 3);

                // One part is a bare value, two a parameter without a value, three a parameter
                // with an inline value.
                switch (Parts.Length)
                {
                    // Found a value (for the last parameter   
                    // found (space separator))  
                    case 1:
                        if (Parameter != null)
                        {
                            // The first value for a name wins and later ones are dropped.
                            // StringDictionary keys ignore case, so -A and -a are one parameter.
                            if (!Parameters.ContainsKey(Parameter))
                            {
                                Parts[0] =
                                    Remover.Replace(Parts[0], "$1");

                                Parameters.Add(Parameter, Parts[0]);
                            }
                            Parameter = null;
                        }
                        // else Error: no parameter waiting for a value (skipped)  
                        break;

                    // Found just a parameter  
                    case 2:
                        // The last parameter is still waiting.   
                        // With no value, set it to true.  
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }
                        // Stays pending: the next bare token becomes its value, while the next
                        // parameter turns it into "true".
                        Parameter = Parts[1];
                        break;

                    // Parameter with enclosed value  
                    case 3:
                        // The last parameter is still waiting.   
                        // With no value, set it to true.  
                        if (Parameter != null)
                        {
                            if (!Parameters.ContainsKey(Parameter))
                                Parameters.Add(Parameter, "true");
                        }

                        Parameter = Parts[1];

                        // Remove possible enclosing characters (",')  
                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            Parameters.Add(Parameter, Parts[2]);
                        }

                        Parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting  
            if (Parameter != null)
            {
                if (!Parameters.ContainsKey(Parameter))
                    Parameters.Add(Parameter, "true");
            }
        }

        // Retrieve a parameter value if it exists   
        // (overriding C# indexer property)  
        #region Indexer
        public string this[string Param]
        {
            get
            {
                // Returns null for a name that was not given.
                return (Parameters[Param]);
            }
        }
        #endregion Indexer
    }
}
