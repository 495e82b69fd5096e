// Stand-in for the host IDE's API: the plural of an English noun.
namespace Artech.Common.Framework
{
	/// <summary>The plural of an English noun.</summary>
	public static class Pluralizer
	{
		public static bool IsNounPlural(string noun)
		{
			if (string.IsNullOrEmpty(noun)) return false;
			var lower = noun.ToLowerInvariant();
			return lower.EndsWith("s") && !lower.EndsWith("ss") && !lower.EndsWith("us") && !lower.EndsWith("is");
		}

		public static string ToPlural(string noun)
		{
			if (string.IsNullOrEmpty(noun)) return noun;
			var lower = noun.ToLowerInvariant();
			if (lower.EndsWith("y") && lower.Length > 1 && "aeiou".IndexOf(lower[lower.Length - 2]) < 0) return noun.Substring(0, noun.Length - 1) + "ies";
			if (lower.EndsWith("s") || lower.EndsWith("x") || lower.EndsWith("z") || lower.EndsWith("ch") || lower.EndsWith("sh")) return noun + "es";
			return noun + "s";
		}
	}
}
