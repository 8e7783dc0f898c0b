/*
 * Parses and builds fixed-layout text records for objects of type T. The constructor splits the
 * placeholder into literal text and {n} tokens. Literal text becomes position-checked
 * FixedCharInfo entries, while each token is paired in order with one IParserMapping and rewritten
 * into a string.Format template. CheckMatching tests an input against the literal parts and the
 * expected length, and Deserialize cuts out each token's substring and passes it to its mapping's
 * SetProperty. Serialize collects each mapping's GetProperty text, left-pads it with zeros and
 * fills the template; GetDifferentProperties compares two inputs token by token.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Reflection;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	public class ParserRule<T> : IParserRule<T> where T : new()
	{
		/// <summary>
		/// Position and width of one token in the input text; a width of 0 or -1 means the rest of
		/// the input.
		/// </summary>
		private class TokenInfo
		{
			readonly int _from;
			readonly int _length;
			readonly IParserMapping _map;

			public int From { [DebuggerStepThrough] get { return _from; } }
			public int Length { [DebuggerStepThrough] get { return _length; } }
			public IParserMapping Map { [DebuggerStepThrough] get { return _map; } }

			public TokenInfo(int from, int len, IParserMapping map)
			{
				_from = from;
				_length = len;
				_map = map;
			}
			public override string ToString()
			{
				return "Start:" + _from + ", Len:" + _length;
			}
		}

		/// <summary>
		/// Literal text that must appear at a fixed position in the input.
		/// </summary>
		private class FixedCharInfo : IMatchInfo
		{
			readonly int _from;
			readonly string _match;

			public int From { [DebuggerStepThrough] get { return _from; } }
			public string Match { [DebuggerStepThrough] get { return _match; } }

			public FixedCharInfo(int from, string match)
			{
				_from = from;
				_match = match;
			}
			public MatchType CheckMatching(string s)
			{
				// A short input is reported as NotEnoughData before any character is compared.
				if (s.Length < From + _match.Length)
					return MatchType.NotEnoughData;

				for (int i = 0; i < _match.Length; i++)
				{
					if (s[i + _from] != _match[i])
						return MatchType.NoMatch;
				}
				return MatchType.Match;
			}

			public override string ToString()
			{
				return "Match:'" + _match + "', at idx:" + _from;
			}
		}

		public int ExpectedLength { [DebuggerStepThrough] get { return _expectedLen; } }
		public string Placeholder { [DebuggerStepThrough] get { return _placeholder; } }

		readonly string _name;
		readonly string _placeholder;
		readonly string _template;
		readonly int _expectedLen;
		readonly List<TokenInfo> _tokens = new List<TokenInfo>();
		readonly List<IMatchInfo> _fixedChars = new List<IMatchInfo>();


		/// <summary>
		/// As a worked example, "AB{2}C{3}" gives fixed text "AB" at 0 and "C" at 4, tokens at
		/// (2,2) and (5,3), template "AB{0}C{1}" and expected length 8. Mappings are taken in token
		/// order, so there must be at least as many mappings as tokens.
		/// </summary>
		public ParserRule(string name, string placeholder, params IParserMapping[] mappings)
		{
			_name = name;
			_placeholder = placeholder;
			// pos tracks the position in the input text while idx walks the placeholder; the two
			// differ once a token's width differs from the length of its placeholder text.
			int pos = 0;

			int idx = 0;
			int tokenIndex = 0;

			int nextFixedCharChecksPos = 0;
			int nextFixedCharChecksFrom = 0;

			StringBuilder templateBuilder = new StringBuilder();

			while (idx < placeholder.Length)
			{
				templateBuilder.Append(placeholder[idx]);

				if (placeholder[idx] == '{')
				{
					// Text between the previous token (or the start) and this brace becomes a
					// fixed-text check at the input position where that token ended.
					if (idx > nextFixedCharChecksFrom)
					{
						_fixedChars.Add(new FixedCharInfo(nextFixedCharChecksPos, placeholder.Substring(nextFixedCharChecksFrom, idx - nextFixedCharChecksFrom)));
						nextFixedCharChecksFrom = idx;
					}

					int from = pos;
					int len = 0;
					idx++;

					while (placeholder[idx] != '}')
					{
						if (placeholder[idx] == '*')
						{
							// A '*' marks a token that takes the rest of the input; it counts as
							// width 1 towards the expected length.
							len = -1;
							++idx;
						}
						else
						{
							len *= 10;
							len += (placeholder[idx] - '0');
							++idx;
						}
					}

					nextFixedCharChecksPos = pos + len;

					nextFixedCharChecksFrom = idx + 1;

					// The width digits are replaced by the token's index, so the template can be
					// passed to string.Format.
					templateBuilder.Append(tokenIndex);
					templateBuilder.Append(placeholder[idx]);

					_tokens.Add(new TokenInfo(from, len, mappings[tokenIndex]));
					tokenIndex++;
					pos += (len >= 0) ? len : 1;
					++idx;

					// Only the last token may be variable, because no position after it could be
					// computed.
					if (len == -1 && idx < placeholder.Length)
					{
						throw new ArgumentOutOfRangeException("Variable token {*} can only appear at the end of the placeholder");
					}
				}
				else
				{
					++idx;
					++pos;
				}
			}
			// Literal text after the last token is checked too.
			if (placeholder.Length > nextFixedCharChecksFrom)
			{
				_fixedChars.Add(new FixedCharInfo(nextFixedCharChecksPos, placeholder.Substring(nextFixedCharChecksFrom)));
			}
			_expectedLen = pos;
			_template = templateBuilder.ToString();
		}

		public static ParserRule<T> Create(string name, string placeholder, params IParserMapping[] mappings)
		{
			return new ParserRule<T>(name, placeholder, mappings);
		}

		[Conditional("DEBUG")]
		private void VerifyProperty(string propertyName)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				return;
			}

			PropertyInfo info = typeof(T).GetProperty(propertyName);
			if (info == null)
			{
				string msg = GetType() + ": " + string.Format("{0} is not a public property of {1}.", propertyName, typeof(T).FullName);
			}
		}

		/// <summary>
		/// Fixed texts are checked in placeholder order and the first non-Match result is returned
		/// before the total length is compared. As a result, an input like "XB" against "AB{2}C{3}"
		/// is reported as NoMatch, not as NotEnoughData.
		/// </summary>
		public MatchType CheckMatching(string input)
		{
			foreach (var matchInfo in _fixedChars)
			{
				var res = matchInfo.CheckMatching(input);
				if (res != MatchType.Match)
					return res;
			}

			if (input.Length < _expectedLen)
				return MatchType.NotEnoughData;

			return MatchType.Match;
		}

		/// <summary>
		/// A null result creates a new T; otherwise the given object is filled and returned. A
		/// substring that cannot be cut throws from GetSubstring, while a failing mapping is
		/// wrapped in a StringParserException naming the property, the position and the input.
		/// </summary>
		public T Deserialize(string input, T result)
		{
			if (result == null)
			{
				result = new T();
			}

			foreach (var token in _tokens)
			{
				string tokenString = GetSubstring(input, token);

				try
				{
					token.Map.SetProperty(result, tokenString);
				}
				catch (Exception ex)
				{
					string msg = "";
					if (string.IsNullOrEmpty(token.Map.PropertyName))
					{
						msg = ex.Message;
					}
					else
					{
						PropertyInfo info = typeof(T).GetProperty(token.Map.PropertyName);
						msg = GetExceptionScope(token) + string.Format("Cannot create property {0} (type {1}) from string \"{2}\".\r\n", token.Map.PropertyName, info.PropertyType.Name, tokenString);
					}
					msg += string.Format("\r\nInput string was: {0}\r\nParsed substring ({1},{2}) was: {3}\r\n", input == null ? "" : input, token.From, token.Length, tokenString == null ? "" : tokenString);

					throw new StringParserException(msg, ex);
				}
			}

			return result;
		}


		/// <summary>
		/// For example, with template "AB{0}C{1}", widths 2 and 3 and field texts "7" and "42", the
		/// output is "AB07C042". Text longer than its width is kept in full, so the output can
		/// exceed the expected length.
		/// </summary>
		public string Serialize(T input)
		{
			if (input == null)
			{
				throw new ArgumentNullException("Only non-null objects can be serialized");
			}

			List<object> substrings = new List<object>();
			foreach (var token in _tokens)
			{
				string s = "";
				try
				{
					s = token.Map.GetProperty(input);
				}
				catch (Exception ex)
				{
					string msg = "";
					if (string.IsNullOrEmpty(token.Map.PropertyName))
					{
						msg = ex.Message;
					}
					else
					{
						PropertyInfo info = typeof(T).GetProperty(token.Map.PropertyName);
						msg = GetExceptionScope(token) + string.Format("Cannot create string \"{2}\" from property {0} (type {1}).", token.Map.PropertyName, info.PropertyType.Name, s);
					}

					throw new StringParserException(msg, ex);
				}

				if (s.Length < token.Length)
				{
					s = new string('0', token.Length - s.Length) + s;
				}
				substrings.Add(s);
			}

			try
			{
				return string.Format(_template, substrings.ToArray());
			}
			catch (Exception ex)
			{
				throw new StringParserException("Cannot format output template while serializing type " + typeof(T).Name, ex);
			}
		}

		/// <summary>
		/// A width above zero cuts exactly that many characters; otherwise everything from the
		/// token start is taken. Out-of-range positions become a StringParserException.
		/// </summary>
		private string GetSubstring(string input, TokenInfo token)
		{
			try
			{
				if (token.Length > 0)
				{
					return input.Substring(token.From, token.Length);
				}
				return input.Substring(token.From);
			}
			catch (Exception ex)
			{
				throw new StringParserException(GetExceptionScope(token) + "\nReceived string: \"" + input + "\"\n\nIs input string too short?\n\n", ex);
			}
		}

		/// <summary>
		/// Evaluation is lazy: substrings are cut only as the sequence is enumerated, so a
		/// too-short input throws at that point. Spare fields are reported with an empty property
		/// name.
		/// </summary>
		public IEnumerable<PropertyDifference> GetDifferentProperties(string current, string previous)
		{
			foreach (var token in _tokens)
			{
				string currentProp = GetSubstring(current, token);
				string prevProp = GetSubstring(previous, token);

				if (currentProp != prevProp)
				{
					yield return new PropertyDifference(token.Map.PropertyName, prevProp, currentProp);
				}
			}
		}

		private string GetExceptionScope(TokenInfo token)
		{
			return string.Format("Exception in ParserRule {3}, rule placeholder \"{4}\".\nException while parsing property {0}, string position {1}, length {2}. ",
				token.Map.PropertyName, token.From, token.Length, _name, _placeholder);
		}
	}
}
