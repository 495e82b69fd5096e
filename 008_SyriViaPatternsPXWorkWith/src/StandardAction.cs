/*
 * Names the five standard actions and checks whether an action name is one of them.
 */
using System;

namespace SyriVia.Patterns.PXWorkWith
{
    public static class StandardAction
	{
		public const string Insert = "Insert";
		public const string Update = "Update";
		public const string Delete = "Delete";
		public const string Display = "Display";
        public const string Export = "Export";

		public static readonly string[] All = new[]
		{			
			Insert,
			Update,
			Delete,
			Display, 
            Export
		};

        public static bool IsStandard(string name)
        {
            // Array.IndexOf uses ordinal, case-sensitive string equality, so "insert" is not
            // standard, and a null name returns false.
            return (Array.IndexOf(All, name) != -1);
        }

        public static bool IsStandard(ActionElement action)
        {
            // A null action throws when Name is read.
            return IsStandard(action.Name);
        }
	}
}
