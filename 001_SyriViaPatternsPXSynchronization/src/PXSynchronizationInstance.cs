/*
 * Holds one synchronization pattern instance's settings in memory: six scalar settings, each
 * paired with a flag saying whether it still holds its default, plus a tree of child elements
 * (table keys, record description, an attribute list, subordinated and foreign entity lists,
 * export and import). Load builds the object from a PatternInstance's root element, caches it in a
 * property on that instance, and drops the cache when the instance raises InstanceChanged.
 * LoadFrom resets everything to defaults and then reads attributes and children by name. SaveTo
 * writes back only the non-default scalars and every child. GetElement turns a slash-separated
 * element path into the matching object in this tree.
 */
namespace SyriVia.Patterns.PXSynchronization
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Artech.Architecture.Common.Objects;
    using Artech.Common;
    using Artech.Common.Collections;
    using Artech.Common.Properties;
    using Artech.Genexus.Common.Objects;
    using Attribute = Artech.Genexus.Common.Objects.Attribute;
    using Artech.Packages.Patterns;
    using Artech.Packages.Patterns.Objects;
    using SyriVia.Patterns.PXTools.License;

    public class PXSynchronizationInstance : IPXSynchronizationInstanceElement
    {
        /// <summary>
        /// Key of the property on the PatternInstance where Load caches the built object; the
        /// InstanceChanged handler resets the same key, so both must use this constant.
        /// </summary>
        private const string k_CacheProperty = "PXSynchronizationInstance-Object";

        private readonly KBModel m_Model;
        private Module m_Module;
        private int m_Id;
        private string m_Name;

        /// <summary>
        /// Each scalar setting below has an m_Is...Default twin: true means the value came from
        /// Initialize or was reported as default by the loaded element, and SaveAttribute then
        /// skips writing it.
        /// </summary>
        protected string m_ElementName;
        private string m_Hierarchy;
        private bool m_IsHierarchyDefault;
        private bool m_AllowDelete;
        private bool m_IsAllowDeleteDefault;
        private string m_AttributesPrefix;
        private bool m_IsAttributesPrefixDefault;
        private string m_SupportUpdatedDateTime;
        private bool m_IsSupportUpdatedDateTimeDefault;
        private string m_SupportUpdatedNodeId;
        private bool m_IsSupportUpdatedNodeIdDefault;
        private string m_TableVirtualName;
        private bool m_IsTableVirtualNameDefault;
        private TableKeysElement m_TableKeys;
        private RecordDescriptionElement m_RecordDescription;
        private AttributesElement m_Attributes;
        private SubordinateEntitiesElement m_SubordinatedEntities;
        private ForeignEntitiesElement m_ForeignEntities;
        private ExportElement m_Export;
        private ImportElement m_Import;

        private Transaction m_ParentObject;
        private string m_InternalPath;
        /// <summary>
        /// Splits a path segment into a word-character name and an optional bracketed number. For
        /// "attribute[3]" the name group is "attribute" and the index group is "3"; for "entity"
        /// the index group is empty.
        /// </summary>
        private static Regex ms_Regex = new Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");

        /// <summary>
        /// Set only by Load; objects built directly through a constructor or Clone keep this null.
        /// </summary>
        private PatternInstance m_PatternInstace;

        public static class HierarchyValue
        {
            public const string Main = "Main";
            public const string Subordinated = "Subordinated";
        }

        public static class SupportUpdatedDateTimeValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class SupportUpdatedNodeIdValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// Builds an object with defaults only: Id stays 0, Name and ParentObject stay null, and
        /// Module is the model's root module until LoadFrom replaces it.
        /// </summary>
        public PXSynchronizationInstance(KBModel model)
        {
            this.m_Model = model;
            this.m_Module = model.RootModule;

            Initialize();
        }

        /// <summary>
        /// The chained constructor runs Initialize first, then LoadFrom(instance) initializes again
        /// and overwrites with the instance's data.
        /// </summary>
        public PXSynchronizationInstance(PatternInstance instance)
            : this(instance.Model)
        {
            LoadFrom(instance);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Placeholder until LoadFrom copies the element's own name.
            this.m_ElementName = "<Unknown>";
            this.m_Hierarchy = HierarchyValue.Main;
            this.m_IsHierarchyDefault = true;
            this.m_AllowDelete = true;
            this.m_IsAllowDeleteDefault = true; ;
            this.m_AttributesPrefix = "";
            this.m_IsAttributesPrefixDefault = true;
            this.m_SupportUpdatedDateTime = SupportUpdatedDateTimeValue.Default;
            this.m_IsSupportUpdatedDateTimeDefault = true;
            this.m_SupportUpdatedNodeId = SupportUpdatedNodeIdValue.Default;
            this.m_IsSupportUpdatedNodeIdDefault = true;
            // Uses the same "<default>" text as the two sentinel classes above, but for this
            // setting it is a bare literal.
            this.m_TableVirtualName = "<default>";
            this.m_IsTableVirtualNameDefault = true;
            // Every child gets Parent = this so it is linked back to this instance, which acts as
            // the root of the element tree.
            this.m_TableKeys = new TableKeysElement();
            this.m_TableKeys.Parent = this;
            this.m_RecordDescription = new RecordDescriptionElement();
            this.m_RecordDescription.Parent = this;
            this.m_Attributes = new AttributesElement();
            this.m_Attributes.Parent = this;
            // These element names match the child names that LoadFrom, SaveTo and GetElement
            // switch on.
            this.m_Attributes.ElementName = "attributes";
            this.m_SubordinatedEntities = new SubordinateEntitiesElement();
            this.m_SubordinatedEntities.Parent = this;
            this.m_SubordinatedEntities.ElementName = "subordinatedEntities";
            this.m_ForeignEntities = new ForeignEntitiesElement();
            this.m_ForeignEntities.Parent = this;
            this.m_ForeignEntities.ElementName = "foreignEntities";
            this.m_Export = new ExportElement();
            this.m_Export.Parent = this;
            this.m_Import = new ImportElement();
            this.m_Import.Parent = this;
        }

        public KBModel Model
        {
            get { return this.m_Model; }
        }

        public Module Module
        {
            get { return this.m_Module; }
        }

        public int Id
        {
            get { return this.m_Id; }
        }

        public string Name
        {
            get { return this.m_Name; }
            internal set { this.m_Name = value; }
        }

        public Transaction ParentObject
        {
            get { return m_ParentObject; }
            private set { this.m_ParentObject = value; }
        }

        PXSynchronizationInstance IPXSynchronizationInstanceElement.Instance
        {
            get { return this; }
        }

        IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
        {
            // Null marks this object as the top of the IPXSynchronizationInstanceElement tree.
            get { return null; }
        }

        internal string ElementName
        {
            get { return this.m_ElementName; }
        }

        public string Hierarchy
        {
            get { return this.m_Hierarchy; }
            // Every scalar setter clears its default flag, so a value set explicitly is saved even
            // when it equals the default; for example, AllowDelete = true is written although true
            // is also the initial value.
            set { this.m_Hierarchy = value; this.m_IsHierarchyDefault = false; }
        }

        public bool AllowDelete
        {
            get { return this.m_AllowDelete; }
            set { this.m_AllowDelete = value; this.m_IsAllowDeleteDefault = false; }
        }

        public string AttributesPrefix
        {
            get { return this.m_AttributesPrefix; }
            set { this.m_AttributesPrefix = value; this.m_IsAttributesPrefixDefault = false; }
        }

        public string SupportUpdatedDateTime
        {
            get { return this.m_SupportUpdatedDateTime; }
            set { this.m_SupportUpdatedDateTime = value; this.m_IsSupportUpdatedDateTimeDefault = false; }
        }

        public string SupportUpdatedNodeId
        {
            get { return this.m_SupportUpdatedNodeId; }
            set { this.m_SupportUpdatedNodeId = value; this.m_IsSupportUpdatedNodeIdDefault = false; }
        }

        public string TableVirtualName
        {
            get { return this.m_TableVirtualName; }
            set { this.m_TableVirtualName = value; this.m_IsTableVirtualNameDefault = false; }
        }

        public TableKeysElement TableKeys
        {
            get { return this.m_TableKeys; }
            set
            {
                // Null is rejected and the new child is re-parented to this instance, so a child
                // assigned from elsewhere is linked here afterwards.
                if (value == null) throw new ArgumentNullException("value");
                this.m_TableKeys = value;
                this.m_TableKeys.Parent = this;
            }
        }

        public RecordDescriptionElement RecordDescription
        {
            get { return this.m_RecordDescription; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                this.m_RecordDescription = value;
                this.m_RecordDescription.Parent = this;
            }
        }

        /// <summary>
        /// The three list children have no setter; LoadFrom and Clone fill the lists created by
        /// Initialize rather than replacing them.
        /// </summary>
        public AttributesElement Attributes
        {
            get { return this.m_Attributes; }
        }

        public SubordinateEntitiesElement SubordinatedEntities
        {
            get { return this.m_SubordinatedEntities; }
        }

        public ForeignEntitiesElement ForeignEntities
        {
            get { return this.m_ForeignEntities; }
        }

        public ExportElement Export
        {
            get { return this.m_Export; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                this.m_Export = value;
                this.m_Export.Parent = this;
            }
        }

        public ImportElement Import
        {
            get { return this.m_Import; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                this.m_Import = value;
                this.m_Import.Parent = this;
            }
        }

        /// <summary>
        /// Appends at the end, so on an empty list the new item is the one GetElement reaches as
        /// "attributes/attribute[1]".
        /// </summary>
        public AttributeElement AddAttribute()
        {
            AttributeElement attributeElement = new AttributeElement();
            this.m_Attributes.Add(attributeElement);
            return attributeElement;
        }

        public AttributeElement AddAttribute(Attribute name)
        {
            AttributeElement attributeElement = new AttributeElement(name);
            this.m_Attributes.Add(attributeElement);
            return attributeElement;
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Object", Justification = "By design")]
        public AttributeElement FindAttribute(Attribute name)
        {
            // Returns the first attribute element whose Name compares equal to the given attribute
            // with ==.
            return Attributes.Find(delegate(AttributeElement attributeElement) { return attributeElement.Name == name; });
        }

        /// <summary>
        /// New entities are appended in order; the n-th one added is reached by GetElement as
        /// "subordinatedEntities/entity[n]".
        /// </summary>
        public EntityElement AddEntity()
        {
            EntityElement entityElement = new EntityElement();
            this.m_SubordinatedEntities.Add(entityElement);
            return entityElement;
        }

        /// <summary>
        /// Same as AddEntity but appends to the foreign entity list, reached as
        /// "foreignEntities/entity[n]".
        /// </summary>
        public EntityElement AddForeignEntity()
        {
            EntityElement entityElement = new EntityElement();
            this.m_ForeignEntities.Add(entityElement);
            return entityElement;
        }

        private void LoadFrom(PatternInstance instance)
        {
            //Load datos propios de un part module que no tienen nada que ver con el pattern
            Initialize();
            // Id, Name and Module come from the PatternInstance itself, not from its element tree,
            // so LoadFrom(element) alone leaves them untouched.
            m_Id = instance.Id;
            m_Name = instance.Name;
            m_Module = instance.Module;

            //Cargo todo lo que es del intance en si     
            LoadFrom(instance.PatternPart.RootElement);
            // A direct cast: if the instance's KBObject is not a Transaction this throws
            // InvalidCastException after the element data has already been loaded.
            ParentObject = (Transaction)instance.KBObject;
        }

        public void SaveTo(PatternInstance instance)
        {
            // Writes only the element tree; Id, Name, Module and ParentObject are not saved back.
            SaveTo(instance.PatternPart.RootElement);
        }

        public string InternalPath
        {
            get
            {
                return m_InternalPath;
            }
            internal set
            {
                m_InternalPath = value;
            }
        }

        /// <summary>
        /// Loads the configuration from a pattern instance element.
        /// </summary>
        /// <param name="element"></param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="PatternInstanceException"/>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // InternalPath is taken before the type check, so even a load that then throws leaves
            // the element's path recorded.
            if (element == null) throw new ArgumentNullException("element");

            //Guardo el path del elemento el cual estoy cargando por primera vez
            InternalPath = element.InternalPath;

            // Only the root element of type "Instance" is accepted; a child element passed here
            // raises PatternInstanceException.
            if (element.Type != "Instance")
            {
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Instance"));
            }

            // Initialize to default
            Initialize();

            // atributos
            m_ElementName = element.Name;
            // Each value is read together with whether the element still has it at default, so a
            // later SaveTo writes back exactly the values that were explicit here.
            m_Hierarchy = element.Attributes.GetPropertyValue<string>("hierarchy");
            m_IsHierarchyDefault = element.Attributes.IsPropertyDefault("hierarchy");
            m_AllowDelete = element.Attributes.GetPropertyValue<bool>("allowDelete");
            m_IsAllowDeleteDefault = element.Attributes.IsPropertyDefault("allowDelete");
            m_AttributesPrefix = element.Attributes.GetPropertyValue<string>("attributesPrefix");
            m_IsAttributesPrefixDefault = element.Attributes.IsPropertyDefault("attributesPrefix");
            m_SupportUpdatedDateTime = element.Attributes.GetPropertyValue<string>("supportUpdatedDateTime");
            m_IsSupportUpdatedDateTimeDefault = element.Attributes.IsPropertyDefault("supportUpdatedDateTime");
            m_SupportUpdatedNodeId = element.Attributes.GetPropertyValue<string>("supportUpdatedNodeId");
            m_IsSupportUpdatedNodeIdDefault = element.Attributes.IsPropertyDefault("supportUpdatedNodeId");
            m_TableVirtualName = element.Attributes.GetPropertyValue<string>("tableVirtualName");
            m_IsTableVirtualNameDefault = element.Attributes.IsPropertyDefault("tableVirtualName");

            // elementos hijos
            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Children are matched by name; names not listed here are ignored without error. A
                // repeated single child such as "tableKeys" is replaced by the last one read,
                // while repeated list children append their items.
                switch (childElement.Name)
                {
                    case "tableKeys":
                        TableKeysElement tke = new TableKeysElement();
                        tke.LoadFrom(childElement);
                        // Assigning through the setter re-parents the freshly loaded child to this
                        // instance.
                        this.TableKeys = tke;
                        break;
                    case "recordDescription":
                        RecordDescriptionElement re = new RecordDescriptionElement();
                        re.LoadFrom(childElement);
                        this.RecordDescription = re;
                        break;
                    case "attributes":
                        // Because Initialize ran above, the lists start empty, so reloading does
                        // not duplicate items; grandchildren are appended in element order,
                        // keeping their positions for GetElement.
                        foreach (PatternInstanceElement attributeElement in childElement.Children)
                        {
                            AttributeElement ae = new AttributeElement();
                            ae.LoadFrom(attributeElement);
                            this.Attributes.Add(ae);
                        }

                        break;
                    case "subordinatedEntities":
                        foreach (PatternInstanceElement entityElement in childElement.Children)
                        {
                            EntityElement ee = new EntityElement();
                            ee.LoadFrom(entityElement);
                            this.SubordinatedEntities.Add(ee);
                        }

                        break;
                    case "foreignEntities":
                        foreach (PatternInstanceElement entityElement in childElement.Children)
                        {
                            EntityElement ee = new EntityElement();
                            ee.LoadFrom(entityElement);
                            this.ForeignEntities.Add(ee);
                        }

                        break;
                    case "export":
                        ExportElement exe = new ExportElement();
                        exe.LoadFrom(childElement);
                        this.Export = exe;
                        break;
                    case "import":
                        ImportElement ime = new ImportElement();
                        ime.LoadFrom(childElement);
                        this.Import = ime;
                        break;
                }
            }
        }

        /// <summary>
        /// Saves the configuration to a pattern instance element.
        /// </summary>
        /// <param name="element"></param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="PatternInstanceException"/>
        internal void SaveTo(PatternInstanceElement element)
        {
            // Mirrors LoadFrom: only an element of type "Instance" can be the target.
            if (element == null) throw new ArgumentNullException("element");

            if (element.Type != "Instance")
            {
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Instance"));
            }

            // Initialize to default
            element.Initialize();
            // The serializing flag is set silently for the duration of the save and reset silently
            // at the end.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // atributos
            this.SaveAttribute(element, "hierarchy", this.m_Hierarchy, this.m_IsHierarchyDefault);
            // AllowDelete is boxed here, so it is never null and is written whenever its flag is
            // cleared.
            this.SaveAttribute(element, "allowDelete", this.m_AllowDelete, this.m_IsAllowDeleteDefault);
            this.SaveAttribute(element, "attributesPrefix", this.m_AttributesPrefix, this.m_IsAttributesPrefixDefault);
            this.SaveAttribute(element, "supportUpdatedDateTime", this.m_SupportUpdatedDateTime, this.m_IsSupportUpdatedDateTimeDefault);
            this.SaveAttribute(element, "supportUpdatedNodeId", this.m_SupportUpdatedNodeId, this.m_IsSupportUpdatedNodeIdDefault);
            this.SaveAttribute(element, "tableVirtualName", this.m_TableVirtualName, this.m_IsTableVirtualNameDefault);

            // elementos hijos
            PatternInstanceElement tableKeysElement;
            // The existing child is looked up by name through the Children indexer and filled by
            // the child's own SaveTo.
            if (this.m_TableKeys != null)
            {
                tableKeysElement = element.Children["tableKeys"];
                this.m_TableKeys.SaveTo(tableKeysElement);
            }

            PatternInstanceElement recordDescriptionElement;
            if (this.m_RecordDescription != null)
            {
                recordDescriptionElement = element.Children["recordDescription"];
                this.m_RecordDescription.SaveTo(recordDescriptionElement);
            }

            PatternInstanceElement attributeElement;
            if (this.m_Attributes != null)
            {
                foreach (AttributeElement att in this.Attributes)
                {
                    // One new "attribute" element is appended per list item in list order, so list
                    // index i is written as the path item attribute[i+1].
                    attributeElement = element.Children["attributes"].Children.AddNewElement("attribute");
                    att.SaveTo(attributeElement);
                }
            }

            PatternInstanceElement entityElement;
            if (this.m_SubordinatedEntities != null)
            {
                // The container element is added only when the list has items; with an empty list
                // the loop below does not run and no container is touched.
                if (this.m_SubordinatedEntities.Count > 0)
                {
                    element.Children.AddNewElement("subordinatedEntities");
                }
                foreach (EntityElement entity in this.SubordinatedEntities)
                {
                    // Each entity gets its own new "entity" element under the container added
                    // above.
                    entityElement = element.Children["subordinatedEntities"].Children.AddNewElement("entity");
                    entity.SaveTo(entityElement);
                }
            }

            PatternInstanceElement foreignEntityElement;
            if (this.m_ForeignEntities != null)
            {
                if (this.m_ForeignEntities.Count > 0)
                {
                    element.Children.AddNewElement("foreignEntities");
                }
                foreach (EntityElement entity in this.ForeignEntities)
                {
                    foreignEntityElement = element.Children["foreignEntities"].Children.AddNewElement("entity");
                    entity.SaveTo(foreignEntityElement);
                }
            }

            PatternInstanceElement exportElement;
            if (this.m_Export != null)
            {
                // Export and import are written into the existing named children, as tableKeys and
                // recordDescription are.
                exportElement = element.Children["export"];
                this.m_Export.SaveTo(exportElement);
            }

            PatternInstanceElement importElement;
            if (this.m_Import != null)
            {
                importElement = element.Children["import"];
                this.m_Import.SaveTo(importElement);
            }

            //En Save guardo el path en el cual esta guardado, el cual va a persistir con el save del elemento
            //esto sirve por ejemplo para las excepciones, donde dependiendo de sue ubicacion puede mostrar un error u otro
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes a value only when it was set explicitly and is not null. For example,
        /// AttributesPrefix set to "" is written, because an empty string is not null, while a
        /// prefix never touched stays absent.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Clones the current instance.
        /// </summary>
        /// <returns></returns>
        /// <remarks>Creates a deep copy.</remarks>
        public PXSynchronizationInstance Clone()
        {
            // Starts from the model constructor, so Id, Name, ParentObject and PatternInstace are
            // not copied and Module becomes the model's root module.
            PXSynchronizationInstance clone = new PXSynchronizationInstance(Model);

            // Going through the setters clears every default flag on the clone, so saving the
            // clone writes all six scalar settings even if this object still held defaults.
            clone.Hierarchy = Hierarchy;
            clone.AllowDelete = AllowDelete;
            clone.AttributesPrefix = AttributesPrefix;
            clone.SupportUpdatedDateTime = SupportUpdatedDateTime;
            clone.SupportUpdatedNodeId = SupportUpdatedNodeId;
            clone.TableVirtualName = TableVirtualName;
            // Child elements are cloned through their own Clone, and the setters re-parent each
            // copy to the clone.
            clone.TableKeys = TableKeys.Clone();
            clone.RecordDescription = RecordDescription.Clone();

            // Lists are copied item by item in order, so path indexes in the clone match the
            // original.
            foreach (AttributeElement attribute in Attributes)
                clone.Attributes.Add(attribute.Clone());

            foreach (EntityElement entity in SubordinatedEntities)
                clone.SubordinatedEntities.Add(entity.Clone());

            foreach (EntityElement entity in ForeignEntities)
                clone.ForeignEntities.Add(entity.Clone());

            clone.Export = Export.Clone();
            clone.Import = Import.Clone();

            return clone;
        }

        IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Returns the element found in the specified element path.
        /// </summary>
        /// <typeparam name="TElement">The strong type of the requetsed element.</typeparam>
        /// <param name="element"></param>
        /// <returns></returns>
        /// <exception cref="PatternInstanceException"/>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", MessageId = "SyriVia.Patterns.PXSynchronization.PXSynchronizationInstance`1.GetElement<TElement>(Artech.Packages.Patterns.Objects.PatternInstanceElement)", Justification = "Could be useful")]
        public TElement GetElement<TElement>(PatternInstanceElement element) where TElement : class
        {
            if (element == null) throw new ArgumentNullException("element");

            // Example: an InternalPath of "/instance/attributes/attribute[2]" splits into
            // "instance", "attributes" and "attribute[2]"; empty pieces from leading or doubled
            // slashes are dropped.
            string path = element.InternalPath;

            List<string> pathItems = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

            // The path must be rooted at "instance"; anything else is not part of this instance's
            // tree.
            if (pathItems.Count < 1 || pathItems[0] != "instance")
            {
                throw new PatternInstanceException(string.Format("Element with path {0} not found in instance", element.Path));
            }

            pathItems.RemoveAt(0);

            // The non-generic GetElement consumes the remaining list; in the example it is called
            // with "attributes" and "attribute[2]" and delegates to the second attribute element
            // with an empty path.
            object result = GetElement(pathItems);

            // A null result, meaning an index out of range or a missing child, is returned as null
            // rather than treated as a type mismatch.
            if (result != null && !(result is TElement))
            {
                throw new PatternInstanceException(string.Format(
                    "Element with path {0} is not of type {1}",
                    path,
                    typeof(TElement).FullName));
            }

            return (TElement)result;
        }

        internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
        {
            Match m = ms_Regex.Match(childPath);
            // The whole segment is kept as the name when the regex captures no word characters,
            // for instance when the segment starts with a non-word character.
            childName = childPath;
            if (m.Groups["name"].Length > 0) childName = m.Groups["name"].Value;

            // Without brackets the index is 0, so "entity" means the first entity.
            childIndex = 0;
            if (m.Groups["index"].Length > 0)
            {
                // Bracketed numbers are 1-based and converted to 0-based: "[3]" gives 2, and "[0]"
                // gives -1, which callers treat as out of range. If the digits overflow int,
                // TryParse fails, leaves 0 and skips the decrement, so the first item is selected.
                if (int.TryParse(m.Groups["index"].Value, out childIndex)) childIndex -= 1;
            }
        }

        /// <summary>
        /// The path list is consumed in place: each level removes the segments it uses before
        /// delegating, so the caller's list is shortened.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            // An empty remainder means the path ends at this instance.
            if (path.Count == 0) return this;

            string firstchildName;
            int firstChildIndex;
            PXSynchronizationInstance.ParseChildPath(path[0], out firstchildName, out firstChildIndex);

            path.RemoveAt(0);

            string secondChildName;
            int secondChildIndex;

            switch (firstchildName)
            {
                case "tableKeys":
                    if (this.TableKeys != null)
                    {
                        // Single children receive the rest of the path and resolve it themselves.
                        return this.TableKeys.GetElement(path);
                    }

                    return null;
                case "recordDescription":
                    if (this.RecordDescription != null)
                    {
                        return this.RecordDescription.GetElement(path);
                    }

                    return null;
                case "attributes":
                    // A path ending at a list name returns the whole collection.
                    if (path.Count == 0)
                        return this.Attributes;

                    PXSynchronizationInstance.ParseChildPath(path[0], out secondChildName, out secondChildIndex);

                    // Items inside the attribute list must be addressed as "attribute"; any other
                    // name throws instead of returning null.
                    if (secondChildName != "attribute")
                    {
                        throw new PatternInstanceException(string.Format(
                            "Child '{0}' not found in '{1}'.",
                            firstchildName + "/" + secondChildName,
                            this.GetType()));
                    }

                    path.RemoveAt(0);
                    // An index outside 0..Count-1 returns null rather than throwing.
                    if (this.Attributes != null && secondChildIndex >= 0 && secondChildIndex < this.Attributes.Count)
                        return this.Attributes[secondChildIndex].GetElement(path);
                    return null;
                case "subordinatedEntities":
                    if (path.Count == 0)
                        return this.SubordinatedEntities;

                    PXSynchronizationInstance.ParseChildPath(path[0], out secondChildName, out secondChildIndex);

                    // Both entity lists accept only "entity" as their item name.
                    if (secondChildName != "entity")
                    {
                        throw new PatternInstanceException(string.Format(
                            "Child '{0}' not found in '{1}'.",
                            firstchildName + "/" + secondChildName,
                            this.GetType()));
                    }

                    path.RemoveAt(0);
                    if (this.SubordinatedEntities != null && secondChildIndex >= 0 && secondChildIndex < this.SubordinatedEntities.Count)
                        return this.SubordinatedEntities[secondChildIndex].GetElement(path);
                    return null;
                case "foreignEntities":
                    if (path.Count == 0)
                        return this.ForeignEntities;

                    PXSynchronizationInstance.ParseChildPath(path[0], out secondChildName, out secondChildIndex);

                    if (secondChildName != "entity")
                    {
                        throw new PatternInstanceException(string.Format(
                            "Child '{0}' not found in '{1}'.",
                            firstchildName + "/" + secondChildName,
                            this.GetType()));
                    }

                    path.RemoveAt(0);
                    if (this.ForeignEntities != null && secondChildIndex >= 0 && secondChildIndex < this.ForeignEntities.Count)
                        return this.ForeignEntities[secondChildIndex].GetElement(path);
                    return null;
                case "export":
                    if (this.Export != null)
                    {
                        return this.Export.GetElement(path);
                    }

                    return null;
                case "import":
                    if (this.Import != null)
                    {
                        return this.Import.GetElement(path);
                    }

                    return null;
                // An unknown first segment throws, unlike an out-of-range index, which yields
                // null.
                default:
                    throw new PatternInstanceException(string.Format(
                        "Child '{0}' not found in '{1}'.",
                        firstchildName,
                        this.GetType()));
            }
        }

        #region Miembros de Object

        public override string ToString()
        {
            return "PXTools Synchronization Pattern Instance";
        }
        #endregion

        public static PXSynchronizationInstance Load(PatternInstance instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            // The license is checked on every call, before the cache is consulted, so a cached
            // object is still not returned without the check.
            License.CheckLicense(false, instance.Model);

            // A cached object is returned as is, so repeated Load calls for the same instance
            // return the same object until InstanceChanged clears the cache.
            PXSynchronizationInstance i = instance.GetPropertyValue<PXSynchronizationInstance>(k_CacheProperty);
            if (i != null)
                return i;

            PXSynchronizationInstance pxSync = new PXSynchronizationInstance(instance);

            pxSync.PatternInstace = instance;
            // The handler is attached to this instance's pattern part so any change invalidates
            // the cached object.
            instance.PatternPart.InstanceChanged += pxSync.AssociatedInstance_InstanceChanged;
            
            // Stored silently; the handler reads and resets the same key through k_CacheProperty.
            instance.SilentSetPropertyValue(k_CacheProperty, pxSync);

            return pxSync;
        }

        private void AssociatedInstance_InstanceChanged(object sender, InstanceChangedEventArgs args)
        {
            // The cache entry is removed and this object unsubscribed; it keeps its settings, so
            // callers still holding it see old data after a change.
            args.Instance.PatternPart.InstanceChanged -= AssociatedInstance_InstanceChanged;
            args.Instance.ResetProperty(k_CacheProperty);
        }

        /// <summary>
        /// The associated PatternInstance that Load assigns; the getter and setter just read and
        /// write the field.
        /// </summary>
        public PatternInstance PatternInstace
        {
            get { return m_PatternInstace; }
            set { m_PatternInstace = value; }
        }

    }
}
