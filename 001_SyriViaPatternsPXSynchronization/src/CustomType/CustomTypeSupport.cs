/*
 * Maps a custom type id to its editor: the SDT id from PXSynchronizationCustomType yields an
 * SDTCustomTypeEditor, and any other id throws a PatternDefinitionException.
 */
using System;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns;
using SyriVia.Patterns.PXTools.Helper.CustomType;

namespace SyriVia.Patterns.PXSynchronization.CustomType
{
	class CustomTypeSupport : PatternCustomTypeSupport
	{
		#region Public Methods

		public override IPatternCustomTypeEditor GetTypeEditor(string typeId)
		{
			switch (typeId)
			{
                case SyriVia.Patterns.PXSynchronization.PXSynchronizationCustomType.SDT:
					// A new editor object is created on every call.
					return new SDTCustomTypeEditor();
				default:
					throw new PatternDefinitionException("Format Unknown Custom Type in SyriVia PXSynchronization");
			}
		}

		#endregion
	}
}
