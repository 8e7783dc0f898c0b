/*
 * Parses an expression such as "[Field] = 'text' AND [Other] = 'text'" into field and text pairs.
 * An item passes only if, for each pair, the named property's value has the text as one of its
 * comma-separated entries. A null or empty expression gives no constraints, so every item passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Common
{
	/// <summary>
	/// Filter that compares a given property of a item to a constant value using '==' operator
	/// </summary>
	public class ExpressionItemFilter<T> : IItemFilter<T> {

		private List<Constraint> constraintList;

		public ExpressionItemFilter(string expression) {
			//string case
			if (expression != null && expression != "") {
                constraintList = new List<Constraint>();
                while (expression.Length > 0)
                {
					Constraint constraint = new Constraint();
					// The expression is assumed to start with '[' and whatever lies between ']'
					// and the first quote is ignored. For "[Name] = 'Bob' AND [City] = 'Oslo'",
					// the field is "Name" and the text is "Bob", and the next pass sees "[City] =
					// 'Oslo'".
					int nextCloseBrace = expression.IndexOf(']');
					int quote1 = expression.IndexOf('\'', nextCloseBrace) + 1;
					int quote2 = expression.IndexOf('\'', quote1);
					constraint.FieldName = expression.Substring(1, nextCloseBrace - 1);
					constraint.FilterText = expression.Substring(quote1, quote2 - quote1);
					constraintList.Add(constraint);
					int andIndex = expression.IndexOf("AND", quote2 + 1);
					if (andIndex >= 0) {
						expression = expression.Substring(andIndex + 4).Trim();
					} else {
						expression = expression.Substring(quote2 + 1).Trim();
					}
				}
			} else {
				constraintList = null;
			}
		}

		/// <summary>
		/// Includes all items that match the expression
		/// </summary>
		public bool Include(T item) {
			if (constraintList != null) {
                foreach (Constraint constraint in constraintList)
                {
					// Get the value from the property
					object value = PropertyAccessorCache.GetValue(item, constraint.FieldName);
					
					// A null property value skips this constraint instead of failing the item.
					if (value != null) {
						string fieldValue = value.ToString();

						// Simple string test
						if (fieldValue != null) {
							// Handle comma-separated lists
							bool foundValue = false;
							string[] fieldValues = fieldValue.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string s in fieldValues)
							{
                                // Entries are trimmed before an exact, case-sensitive match, so a
                                // value of "red, blue" matches the filter text "blue" but not
                                // "Blue".
                                if (s.Trim().Equals(constraint.FilterText))
                                {
									foundValue = true;
									break;
								}
							}
							if (!foundValue) {
								return false;
							}
						}
					}
				}
				return true;
			} else {
				return true;
			}
		}

		private class Constraint {
			public string FilterText;
			public string FieldName;
		}

		private static char[] separators = new char[] { ',' };
	}
}
