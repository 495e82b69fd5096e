// Stand-in for the host IDE's API: turns stored property values into the type asked for.
using System;
using System.Globalization;

namespace Artech.Common.Properties
{
	public static class PropertyValueConverter
	{
		public static T Convert<T>(object value)
		{
			if (value is T t) return t;
			if (value == null || (value is string e && e.Length == 0 && typeof(T) != typeof(string)))
				return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			var s = value.ToString();
			if (type == typeof(string)) return (T)(object)s;
			if (type == typeof(bool)) return (T)(object)(s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "1" || s.Equals("yes", StringComparison.OrdinalIgnoreCase));
			if (type.IsEnum) return (T)Enum.Parse(type, s, true);
			var parse = type.GetMethod("Parse", new[] { typeof(string) });
			if (parse != null && parse.IsStatic && parse.ReturnType == type) return (T)parse.Invoke(null, new object[] { s });
			return (T)System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}
	}
}
