using System;
using SyriVia.Patterns.PXWorkWith.Helpers;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Reads the OAV definition of the pattern instance that owns the given transaction and
    /// collects its key and non-key attribute elements plus the attribute-name prefix.
    /// </summary>
    class OAVParameters
    {
        private bool m_HasDefinition = false;
        private bool m_HasKeyAttributes = false;
        private bool m_HasNotKeyAttributes = false;       //Il existe des attributs non clé dans la définition
        private bool m_HasDefinitionId = false;
        private bool m_AllowDependencies = false;
        private string m_DefinitionPrefix;
        private System.Collections.ArrayList m_AttributeKeyElements = new System.Collections.ArrayList();
        private System.Collections.ArrayList m_AttributeNotKeyElements = new System.Collections.ArrayList();
        private string m_AttributeKeyAsVariables = "";

        public OAVParameters(Transaction oavTransaction)
        {
            PatternInstance root = (PatternInstance)oavTransaction.Parent;

            // Récupération de la balise Definition de la catégorie
            PatternInstanceElement elemDefinition = root.PatternPart.RootElement.SelectSingleElement("definition");
            if (elemDefinition != null)
            {
                m_HasDefinition = true;
                // Any value other than "true" (case-insensitive) counts as false; a missing
                // allowDependencies attribute would throw here.
                m_AllowDependencies = elemDefinition.Attributes["allowDependencies"].ToString().ToLower() == "true" ? true : false;
                foreach (PatternInstanceElement elem in elemDefinition.SelectElements("Attributes/Attribute"))
                {
                    string keyAttribute;
                    // Each Attribute element lands in exactly one of the two lists, keeping
                    // document order.
                    if (elem.Attributes["key"].ToString().ToLower() == "true")
                    {
                        object o = elem.Attributes["name"];
                        if (o is Artech.Genexus.Common.Objects.Attribute)
                        {
                            keyAttribute = ((Artech.Genexus.Common.Objects.Attribute)o).Name;
                        }
                        else
                        {
                            // When "name" does not resolve to an Attribute object, the name is
                            // taken from the reference key string with its GUID part removed.
                            keyAttribute = SyriVia.Patterns.PXTools.Helper.XmlFix.RemoveGuid(((KBObjectReference)elem.Attributes["nameReference"]).KeyString);
                        }
                        // Every key is prefixed with ", &", so the result starts with a separator:
                        // keys A and B give ", &A, &B". Stays empty when there are no keys.
                        m_AttributeKeyAsVariables = m_AttributeKeyAsVariables + ", &" + keyAttribute; 
                        m_AttributeKeyElements.Add(elem);
                    }
                    else
                    {
                        m_AttributeNotKeyElements.Add(elem);
                    }

                }
                
                m_HasKeyAttributes = m_AttributeKeyElements.Count > 0;
                m_HasNotKeyAttributes = m_AttributeNotKeyElements.Count > 0;
                // A definition id is needed either for key attributes or when dependencies are
                // allowed, even with no keys.
                m_HasDefinitionId = m_HasKeyAttributes || m_AllowDependencies;

            }

            // The structure attribute whose name ends with this configured suffix supplies the
            // prefix.
            string definitionCategoryName = GlobalWorkWithConfig.Config.OAV("DefinitionCategory");

            foreach (Artech.Genexus.Common.Parts.TransactionAttribute att in oavTransaction.Structure.Root.Attributes)
            {
                // If several attributes match, the last one wins; if none match, DefinitionPrefix
                // stays null.
                if (att.Name.EndsWith(definitionCategoryName))
                {
                    // IndexOf finds the first occurrence, so a suffix also appearing earlier in
                    // the name yields a shorter prefix than the one before the suffix.
                    int position = att.Name.IndexOf(definitionCategoryName);
                    this.m_DefinitionPrefix = att.Name.Substring(0, position);
                }
            }
        }

        public bool HasDefinition
        {
            get
            {
                // True when the pattern instance contains a definition element.
                return this.m_HasDefinition;
            }
        }

        public bool AllowDependencies
        {
            get
            {
                return this.m_AllowDependencies;
            }
        }

        public bool HasKeyAttributes
        {
            get
            {
                return this.m_HasKeyAttributes;
            }
        }

        public bool HasNotKeyAttributes
        {
            get
            {
                return this.m_HasNotKeyAttributes;
            }
        }

        public bool HasDefinitionId
        {
            get
            {
                return this.m_HasDefinitionId;
            }
        }

        public System.Collections.ArrayList AttributeKeyElements
        {
            get
            {
                return this.m_AttributeKeyElements;
            }
        }

        public System.Collections.ArrayList AttributeNotKeyElements
        {
            get
            {
                return this.m_AttributeNotKeyElements;
            }
        }

        public string DefinitionPrefix
        {
            get
            {
                return this.m_DefinitionPrefix;
            }
        }

        public string AttributesKeyAsVariables
        {
            get
            {
                return this.m_AttributeKeyAsVariables;
            }
        }
    }
}
