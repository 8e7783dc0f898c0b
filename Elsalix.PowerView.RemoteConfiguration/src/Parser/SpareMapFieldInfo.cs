/*
 * Fills a filler field: serializing always writes the fixed default text, deserializing ignores
 * the input, and the empty property name marks the field as unbound.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	internal class SpareMapFieldInfo : IParserMapping
	{
		private readonly string _defaultValue;
		public SpareMapFieldInfo(string defaultValue)
		{
			_defaultValue = defaultValue;
		}


		public string PropertyName
		{
			get { return ""; }
		}

		public string GetProperty(object obj)
		{
			return _defaultValue;
		}

		public void SetProperty(object obj, string value)
		{
		}
	}
}
