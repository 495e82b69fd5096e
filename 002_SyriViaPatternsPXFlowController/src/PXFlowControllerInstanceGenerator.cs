/*
 * Builds the default instance for a base object. Generate creates a PXFlowControllerInstance on
 * the instance's model, loads settings for that model, adds one level taken from the base object
 * and saves the result into the PatternInstance. GetDependencies declares transactions, tables and
 * attributes as the object kinds it relies on.
 */
using System;
using System.Collections.Generic;

using Artech.Common;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using SyriVia.Patterns.PXFlowController;


namespace SyriVia.Patterns.PXFlowController
{
	internal class PXFlowControllerInstanceGenerator : DefaultInstanceGenerator
	{
		public override void Generate(KBObject baseObject, PatternInstance instance)
		{
			PXFlowControllerInstance patternInstance = new PXFlowControllerInstance(instance.Model);
			
			PXFlowControllerSettings.Load(instance.Model);
			
			// The base object gives the instance its first level, whose web panel the build names.
			Generate(baseObject, patternInstance);
						
			// Saving comes last, so the pattern instance receives the level built above.
			patternInstance.SaveTo(instance);
		}
		
		public override bool GetDependencies(IList<KBObjectDescriptor> dependencies)
		{
			dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(ObjClass.Transaction));
			dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(ObjClass.Table));
			dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(ObjClass.Attribute));
			
			// Returns true after appending three descriptors; the list is appended to, not
			// cleared.
			return true;
		}
		
		private void Generate(KBObject baseObject, PXFlowControllerInstance instance)
		{
			LevelElement level = instance.AddLevel();
			level.Name = baseObject.Name;
			level.Description = baseObject.Description;
			// The new level gets the base object's name and description and one empty blocks
			// level.
			level.AddBlocksLevel();
		}
		
		public static string Format(string formatStr, string obj)
		{
			// Replaces every occurrence of <Object>, so Format("Edit<Object>", "Customer") gives
			// "EditCustomer"; a null formatStr throws NullReferenceException.
			return formatStr.Replace("<Object>", obj);
		}
	}
}
