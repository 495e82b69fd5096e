/*
 * Returns every PXWorkWith pattern instance in a knowledge base model, fast-loading them once and
 * keeping the list in a shared cache under a fixed key. Later calls reuse that list, and each call
 * returns a new list, so callers can add or remove entries without changing the cached list
 * itself.
 */
namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	#region Using directives
	using System.Collections.Generic;

	using Artech.Packages.Patterns.Objects;
	using Artech.Architecture.Common.Objects;

	#endregion

	#region SyriVia.Patterns.PXWorkWith
	public static class Cache
	{
		public static List<PXWorkWithInstance> AllInstances(KBModel model)
		{
			List<PXWorkWithInstance> instances =
				(List<PXWorkWithInstance>)SyriVia.Patterns.PXTools.Helper.GeneXusInterface.GetCache("PXWorkWith_AllInstances_Fast");
			
            // An empty list is cached too, so a model with no instances is not scanned again while
            // the cache holds it.
            if (instances == null)
                {
			    instances = new List<PXWorkWithInstance>();
			    PXWorkWithInstance pxInstance;

			    foreach (PatternInstance patternInstance in PatternInstance.GetInstances(model, PXWorkWithPattern.Definition, PatternInstance.OpenOptions.StructureAllowingDuplicateXpathNodeNames))
					{
				    pxInstance = PXWorkWithInstance.FastLoad(patternInstance);
				    instances.Add(pxInstance);
					}
			    SyriVia.Patterns.PXTools.Helper.GeneXusInterface.SaveCache("PXWorkWith_AllInstances_Fast", instances);
                }
			    return new List<PXWorkWithInstance>(instances);
		}

		
	}

	#endregion


}
