/*
 * Builds the argument list used to call the business component for a synchronized transaction,
 * with one "&"-prefixed variable for each root primary-key attribute. The variables appear in
 * primary-key order and are separated by ", ".
 */
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXSynchronization.Helpers
{
    public class DktGlobalParameters
    {
        /// <summary>
        /// Each primary-key attribute is matched case-insensitively against the global keys, then
        /// the parent keys, then the entity keys. The first match wins, and the key's own spelling
        /// is emitted. If entityKeysInSDT is true, entity keys are written as members of the
        /// EntitySDT variable. For example, with a primary key (CountryId, CustomerId), where
        /// CountryId is a global key and CustomerId an entity key, the result is "&amp;CountryId,
        /// &amp;EntitySDT.Keys.CustomerId". An empty primary key gives "".
        /// </summary>
        public static string LoadBCParameters(PXSynchronizationInstance szInstance, bool entityKeysInSDT)
        {
            string szResult = "";

            Transaction t = szInstance.ParentObject;
            // c is the primary-key count and i the 1-based position. When i equals c, the
            // separator is left off the last entry.
            int c = t.Structure.Root.PrimaryKey.Count;
            int i = 1;
            bool ok;

            foreach (TransactionAttribute a in t.Structure.Root.PrimaryKey)
            {
                ok = false;
                foreach (AttributeElement k in szInstance.TableKeys.GlobalKeys)
                {
                    if (a.Name.ToLower() == k.Name.Name.ToLower())
                    {
                        szResult += "&" + k.Name.Name + (i == c ? "" : ", ");
                        ok = true;
                        break;
                    }
                }

                // Parent keys are searched only when no global key matched.
                if (!ok)
                {
                    foreach (AttributeElement k in szInstance.TableKeys.ParentKeys)
                    {
                        if (a.Name.ToLower() == k.Name.Name.ToLower())
                        {
                            szResult += "&" + k.Name.Name + (i == c ? "" : ", ");
                            ok = true;
                            break;
                        }
                    }
                }

                // An attribute that matches no list adds nothing to the result.
                if (!ok)
                {
                    foreach (AttributeElement k in szInstance.TableKeys.EntityKeys)
                    {
                        if (a.Name.ToLower() == k.Name.Name.ToLower())
                        {
                            szResult += "&" + (entityKeysInSDT ? "EntitySDT.Keys." : "") + k.Name.Name + (i == c ? "" : ", ");
                            ok = true;
                            break;
                        }
                    }
                }

                // i advances for every primary-key attribute, whether or not it matched.
                i++;
            }

            return szResult;
        }
    }
}
