/*
 * Lists the five standard action names and tests whether a name or an action is one of them.
 * Matching uses Array.IndexOf on All, so it is exact and case-sensitive: "insert" is not standard.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Types;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;
using SyriVia.Patterns.PXParameterRequest.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest
{
	public static class StandardAction
	{
		public static bool IsStandard(string name)
		{
			return Array.IndexOf(All, name) != -1;
		}

		public static bool IsStandard(ActionElement action)
		{
			return IsStandard(action.Name);
		}

		public const string Insert = "Insert";
		public const string Update = "Update";
		public const string Delete = "Delete";
		public const string Display = "Display";
		public const string Export = "Export";

		/// <summary>
		/// IsStandard reads only this array, so a new constant counts as standard only once it is
		/// also listed here.
		/// </summary>
		public static readonly string[] All = new string[] { Insert, Update, Delete, Display, Export };
	}
}
