using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Common;
using Artech.Genexus.Common;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Globalization;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Class for the conditionalCall's element. 
    /// This type supports GeneXus infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class ConditionalCallElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// 'Type' property values.
        /// </summary>
        public static class CallTypeValue
        {
            public const string Default = "<default>";
        };

        /// <summary>
        /// 'Target' property values.
        /// </summary>
        public static class TargetValue
        {
            public const string Default = "<default>";
        };

        /// <summary>
        /// 'EvaluateLink' property values.
        /// </summary>
        public static class EvaluateLinkValue
        {
            public const string Default = "<default>";
        };

        /// <summary>
        /// 'PopupBehaviour' property values.
        /// </summary>
        public static class PopupBehaviourValue
        {
            public const string Default = "<default>";
        };

        private string m_CallType;
        private bool m_IsCallTypeDefault;
        private KBObject m_GxObject;
        private KBObjectReference m_GxObjectReference;
        private bool m_IsGxObjectDefault;
        private KBObject m_ExternalObject;
        private KBObjectReference m_ExternalObjectReference;
        private bool m_IsExternalObjectDefault;
        private string m_Subroutine;
        private bool m_IsSubroutineDefault;
        private string m_Event;
        private bool m_IsEventDefault;
        private string m_Target;
        private bool m_IsTargetDefault;
        private string m_EvaluateLink;
        private bool m_IsEvaluateLinkDefault;
        private string m_PopupWidth;
        private bool m_IsPopupWidthDefault;
        private string m_PopupHeight;
        private bool m_IsPopupHeightDefault;
        private string m_PopupBehaviour;
        private bool m_IsPopupBehaviourDefault;
        private string m_Condition;
        private bool m_IsConditionDefault;
        private string m_PreviousCode;
        private bool m_IsPreviousCodeDefault;
        private ParametersElement m_Parameters;
        private DocumentationElement m_Documentation;
        private IPXWorkWithInstanceElement m_Parent;
        private string m_InternalPath;

        /// <summary>
        /// Creates an uninitialized instance of the element. 
        /// Use the 'LoadFrom' method to initialize it. 
        /// This constructor supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public ConditionalCallElement()
        {
            Initialize();
        }

        /// <summary>
        /// The condition goes through its property, so it counts as explicitly set and is saved
        /// even when it is an empty string.
        /// </summary>
        public ConditionalCallElement(string condition)
        {
            Initialize();
            Condition = condition;
        }

        /// <summary>
        /// Intializes the object. 
        /// By default, the none of the object's properties are set. 
        /// (If a property is not set, it won't be serialized.) 
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public void Initialize()
        {
            // Parent and InternalPath are not touched here, so reloading through LoadFrom keeps
            // the element attached to its collection.
            // The "<default>" values sit alongside a true default flag; SaveTo never writes a
            // property while its flag is true, whatever the field holds.
            m_CallType = ConditionalCallElement.CallTypeValue.Default;
            m_IsCallTypeDefault = true;
            m_GxObject = null;
            m_GxObjectReference = null;
            m_IsGxObjectDefault = true;
            m_ExternalObject = null;
            m_ExternalObjectReference = null;
            m_IsExternalObjectDefault = true;
            m_Subroutine = null;
            m_IsSubroutineDefault = true;
            m_Event = "";
            m_IsEventDefault = true;
            m_Target = ConditionalCallElement.TargetValue.Default;
            m_IsTargetDefault = true;
            m_EvaluateLink = ConditionalCallElement.EvaluateLinkValue.Default;
            m_IsEvaluateLinkDefault = true;
            m_PopupWidth = "";
            m_IsPopupWidthDefault = true;
            m_PopupHeight = "";
            m_IsPopupHeightDefault = true;
            m_PopupBehaviour = ConditionalCallElement.PopupBehaviourValue.Default;
            m_IsPopupBehaviourDefault = true;
            m_Condition = "";
            m_IsConditionDefault = true;
            m_PreviousCode = "";
            m_IsPreviousCodeDefault = true;
            // Parameters stays null until assigned or loaded, and SaveTo then writes no
            // "parameters" child.
            m_Parameters = null;
            // Documentation always exists after Initialize, so callers may add content without a
            // null check.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        /// <summary>
        /// Instance of the pattern that defines this element. This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get
            {
                // Needs Parent to be set, which the owning collection does when the item is added.
                // On a detached element this throws, and so does every lazy lookup that reads
                // Instance.Model.
                return Parent.Instance;
            }
        }

        /// <summary>
        /// Parent element. This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public IPXWorkWithInstanceElement Parent
        {
            get
            {
                return m_Parent;
            }

            internal set
            {
                m_Parent = value;
            }
        }

        /// <summary>
        /// Parent element. This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string CallType
        {
            get
            {
                return m_CallType;
            }

            set
            {
                m_CallType = value;
                m_IsCallTypeDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public KBObject GxObject
        {
            get
            {
                // A load fills only the reference; the object is resolved against the model on
                // first read and then cached. The setter replaces object and reference together,
                // so they never disagree after an assignment.
                if (m_GxObject == null && m_GxObjectReference != null)
                {
                    m_GxObject = m_GxObjectReference.GetKBObject(this.Instance.Model);
                }

                return m_GxObject;
            }

            set
            {
                m_GxObject = value;
                // The reference is what SaveTo persists; the object itself is never written.
                m_GxObjectReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsGxObjectDefault = false;
            }
        }

        /// <summary>
        /// Reading this may trigger the lazy model lookup in GxObject; it returns null when no
        /// object is set.
        /// </summary>
        public string GxObjectName
        {
            get
            {
                return (GxObject != null) ? GxObject.Name : null;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public KBObject ExternalObject
        {
            get
            {
                if (m_ExternalObject == null && m_ExternalObjectReference != null)
                {
                    m_ExternalObject = m_ExternalObjectReference.GetKBObject(this.Instance.Model);
                }

                return m_ExternalObject;
            }

            set
            {
                m_ExternalObject = value;
                m_ExternalObjectReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsExternalObjectDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string Subroutine
        {
            get
            {
                return m_Subroutine;
            }

            set
            {
                m_Subroutine = value;
                m_IsSubroutineDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string Event
        {
            get
            {
                return m_Event;
            }

            set
            {
                m_Event = value;
                m_IsEventDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string Target
        {
            get
            {
                return m_Target;
            }

            set
            {
                m_Target = value;
                m_IsTargetDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string EvaluateLink
        {
            get
            {
                return m_EvaluateLink;
            }

            set
            {
                m_EvaluateLink = value;
                m_IsEvaluateLinkDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string PopupWidth
        {
            get
            {
                return m_PopupWidth;
            }

            set
            {
                m_PopupWidth = value;
                m_IsPopupWidthDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string PopupHeight
        {
            get
            {
                return m_PopupHeight;
            }

            set
            {
                m_PopupHeight = value;
                m_IsPopupHeightDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string PopupBehaviour
        {
            get
            {
                return m_PopupBehaviour;
            }

            set
            {
                m_PopupBehaviour = value;
                m_IsPopupBehaviourDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string Condition
        {
            get
            {
                return m_Condition;
            }

            set
            {
                m_Condition = value;
                m_IsConditionDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public string PreviousCode
        {
            get
            {
                return m_PreviousCode;
            }

            set
            {
                m_PreviousCode = value;
                m_IsPreviousCodeDefault = false;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public ParametersElement Parameters
        {
            get
            {
                return m_Parameters;
            }

            set
            {
                m_Parameters = value;
                // The assigned element gets this call as its parent, so its own lookups through
                // Instance keep working.
                m_Parameters.Parent = this;
            }
        }

        #region EmbeddedText element
        /// <summary>
        /// This property supports GeneXus infrastructure and is not intended to be used directly from your code. Use the 'Content' to insert text in the collection.
        /// </summary>
        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }
        #endregion

        /// <summary>
        /// DEPRECATED: use the GetElementPath method. 
        /// This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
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
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }

            if (element.Type != "ConditionalCall")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ConditionalCall"));
            }

            // Resets Parameters to null and Documentation to an empty collection, so loading twice
            // neither appends documentation twice nor keeps a stale parameters element.
            this.Initialize();

            m_CallType = element.Attributes.GetPropertyValue<string>("callType");
            m_IsCallTypeDefault = element.Attributes.IsPropertyDefault("callType");

            // Only the reference is read; m_GxObject stays null until GxObject resolves it on
            // first access.
            m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
            m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");

            m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
            m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");

            m_Subroutine = element.Attributes.GetPropertyValue<string>("subroutine");
            m_IsSubroutineDefault = element.Attributes.IsPropertyDefault("subroutine");

            m_Event = element.Attributes.GetPropertyValue<string>("event");
            m_IsEventDefault = element.Attributes.IsPropertyDefault("event");

            m_Target = element.Attributes.GetPropertyValue<string>("target");
            m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");

            m_EvaluateLink = element.Attributes.GetPropertyValue<string>("evaluateLink");
            m_IsEvaluateLinkDefault = element.Attributes.IsPropertyDefault("evaluateLink");

            m_PopupWidth = element.Attributes.GetPropertyValue<string>("popupWidth");
            m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");

            m_PopupHeight = element.Attributes.GetPropertyValue<string>("popupHeight");
            m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");

            m_PopupBehaviour = element.Attributes.GetPropertyValue<string>("popupBehaviour");
            m_IsPopupBehaviourDefault = element.Attributes.IsPropertyDefault("popupBehaviour");

            m_Condition = element.Attributes.GetPropertyValue<string>("condition");
            m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");

            m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
            m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");

            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Children with any other name are ignored.
                switch (childElement.Name)
                {
                    case "parameters":
                        {
                            ParametersElement parameters = new ParametersElement();
                            parameters.LoadFrom(childElement);
                            this.Parameters = parameters;
                            break;
                        }

                    case "documentation":
                        {
                            foreach (PatternInstanceElement contentElement in childElement.Children)
                            {
                                DocumentationContentElement embeddedText = new DocumentationContentElement();
                                embeddedText.LoadFrom(contentElement);
                                this.Documentation.Add(embeddedText);
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }

            if (element.Type != "ConditionalCall")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ConditionalCall"));
            }

            // Clears the target first, so saving twice into the same element does not duplicate
            // children.
            element.Initialize();
            // The serializing flag is set without raising change notifications and reset the same
            // way at the end; all attribute and child writes below happen while it is set.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Each attribute is written only when explicitly set and non-null; the others stay
            // absent and read as default on the next load.
            SaveAttribute(element, "callType", m_CallType, m_IsCallTypeDefault);
            SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
            SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
            SaveAttribute(element, "subroutine", m_Subroutine, m_IsSubroutineDefault);
            SaveAttribute(element, "event", m_Event, m_IsEventDefault);
            SaveAttribute(element, "target", m_Target, m_IsTargetDefault);
            SaveAttribute(element, "evaluateLink", m_EvaluateLink, m_IsEvaluateLinkDefault);
            SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
            SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
            SaveAttribute(element, "popupBehaviour", m_PopupBehaviour, m_IsPopupBehaviourDefault);
            SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
            SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);

            if (m_Parameters != null)
            {
                PatternInstanceElement parametersElement = element.Children.AddNewElement("parameters");
                m_Parameters.SaveTo(parametersElement);

            }

            if (m_Documentation != null)
            {
                // The "documentation" child is created only when there is content. The loop below
                // looks it up by name, which works because it runs only in that same case.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }

                foreach (DocumentationContentElement item in this.Documentation)
                {
                    PatternInstanceElement itemElement = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(itemElement);
                }
            }

            // Refreshed from the target, so it matches the element this call was last saved into.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // A null value is skipped even when explicitly set, so a property set to null reloads
            // as default.
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        public ConditionalCallElement Clone()
        {
            // The clone has no parent. It must be added to a
            // collection before its GxObject or ExternalObject can resolve a reference.
            ConditionalCallElement instance = new ConditionalCallElement();
            // attributes
            instance.CallType = CallType;
            instance.GxObject = GxObject;
            instance.ExternalObject = ExternalObject;
            instance.Subroutine = Subroutine;
            instance.Event = Event;
            instance.Target = Target;
            instance.EvaluateLink = EvaluateLink;
            instance.PopupWidth = PopupWidth;
            instance.PopupHeight = PopupHeight;
            instance.PopupBehaviour = PopupBehaviour;
            instance.Condition = Condition;
            instance.PreviousCode = PreviousCode;

            // simple types
            if (Parameters != null)
            {
                // A deep copy; the setter reparents the copy to the clone.
                instance.Parameters = Parameters.Clone();
            }

            if (Documentation != null)
            {
                foreach (DocumentationContentElement item in this.Documentation)
                {
                    instance.Documentation.Add(item.Clone());
                }
            }

            return instance;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        internal object GetElement(System.Collections.Generic.List<string> path)
        {
            // The path list is consumed in place: each level removes its own segment before
            // passing the rest down. An empty list means this element itself.
            if (path.Count == 0)
            {
                return this;
            }

            string collectionPathName;
            int itemIndex;

            // The index parsed for "parameters" is not used, because a call holds a single
            // parameters element.
            PXWorkWithInstance.ParseChildPath(path[0], out collectionPathName, out itemIndex);
            path.RemoveAt(0);

            switch (collectionPathName)
            {
                case "parameters":
                    {
                        // A missing parameters element yields null rather than an error.
                        if (Parameters != null)
                        {
                            return Parameters.GetElement(path);
                        }

                        return null;
                    }


                case "documentation":
                    {
                        // "documentation" alone returns the whole collection; any further segment
                        // must be "content" with an index.
                        if (path.Count == 0)
                        {
                            return Documentation;
                        }

                        string collectionPathName2;
                        int itemIndex2;
                        PXWorkWithInstance.ParseChildPath(path[0], out collectionPathName2, out itemIndex2);

                        if (collectionPathName2 != "content")
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", collectionPathName + "/" + collectionPathName2, this.GetType()));

                        path.RemoveAt(0);

                        // An out-of-range content index returns null, while an unknown segment
                        // name throws.
                        if (Documentation != null && itemIndex2 >= 0 && itemIndex2 < Documentation.Count)
                        {
                            return Documentation[itemIndex2].GetElement(path);
                        }

                        return null;
                    }


            }

            // Reached only for names other than "parameters" and "documentation".
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", collectionPathName, this.GetType()));
        }

        /// <summary>
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public override string ToString()
        {
            // A null name prints as "Call ()"; reading GxObjectName may resolve the object from
            // the model.
            return string.Format(CultureInfo.CurrentCulture, "Call ({0})", GxObjectName);
        }
    }
}
