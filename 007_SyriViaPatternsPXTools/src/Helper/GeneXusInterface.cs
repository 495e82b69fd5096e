/*
 * Wraps a few GeneXus services used by the pattern. It serializes an object part through the
 * knowledge manager and keeps a key/value cache in the bag of the current apply-pattern context.
 * It also parses the product version into a Version.
 */
using System;
using Artech.Packages.Patterns.Engine;
using Artech.Architecture.BL.Framework.Services;
using Artech.Common.Helpers;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXTools.Helper
{
    public static class GeneXusInterface
    {
        public static void KnowledgeManagerSerialize(KBObjectPart objectPart, System.IO.TextWriter textWriter)
        {
            BLServices.KnowledgeManager.Serialize(objectPart, textWriter, SerializationContext.Default);
        }

        /// <summary>
        /// Returns null when no apply-pattern context is active or the key is absent, so a stored
        /// null cannot be told apart from a missing key.
        /// </summary>
        public static object GetCache(string cacheKey)
        {
            object cacheItem;
            if (ApplyPatternContext.Current != null &&
                ApplyPatternContext.Current.Bag.TryGetValue(cacheKey, out cacheItem))
            {
                return cacheItem;
            }
            return null;
        }

        /// <summary>
        /// Without an active context nothing is stored, and a later GetCache returns null.
        /// </summary>
        public static void SaveCache(string cacheKey, object cacheItem)
        {
            if (ApplyPatternContext.Current != null)
            {
                ApplyPatternContext.Current.Bag.Add(cacheKey, cacheItem);
            }
        }

        public static bool IsInEvolution()
        {
          return true;
        }

        /// <summary>
        /// Keeps the text before the first space and reads the first three dot-separated parts;
        /// e.g. "1.2.3 extra" gives 1.2.3. Fewer than three numeric parts make the indexing or
        /// parsing throw.
        /// </summary>
        public static Version GeneXusVersion()
        {

          string gxVersion = Artech.Common.ProductVersionHelper.Info.Version;
          int s = gxVersion.Trim().IndexOf(' ');
          if (s > 0)
          {
            gxVersion = gxVersion.Substring(0, s);
          }
          string[] curVersion = gxVersion.Split('.');
          return new Version(int.Parse(curVersion[0]), int.Parse(curVersion[1]), int.Parse(curVersion[2]));
        }
    }
}
