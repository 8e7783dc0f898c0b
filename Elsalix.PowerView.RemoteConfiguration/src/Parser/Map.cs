using System;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	/// <summary>
	/// Entry points for building the mappings passed to a ParserRule.
	/// </summary>
	public static class Map
	{
		/// <summary>
		/// Map a single property
		/// </summary>
		public static MapFieldInfo Field(string propertyName)
		{
			return new MapFieldInfo(propertyName);
		}

		/// <summary>
		/// Map X characters to a default value
		/// </summary>
		public static IParserMapping Spare(string defaultValue)
		{
			return new SpareMapFieldInfo(defaultValue);
		}

		public static IParserMapping Custom<T>(Func<T, string> getString, Action<string, T> updateObject)
		{
			return new CustomMapFieldInfo<T>(getString, updateObject);
		}
	}
}
