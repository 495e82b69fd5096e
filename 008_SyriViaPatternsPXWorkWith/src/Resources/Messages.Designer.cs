namespace SyriVia.Patterns.PXWorkWith.Resources {
    using System;
	using System.Reflection;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1021:AvoidOutParameters", Scope="member", Target="SyriVia.Patterns.PXWorkWith.Resources.Messages.#PXPatternException`1")]
    public static class Messages {
        private static global::System.Collections.Generic.Dictionary<string, System.WeakReference> resourceCache = new global::System.Collections.Generic.Dictionary<string, System.WeakReference>();
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SyriVia.Patterns.PXWorkWith.Resources.Messages", typeof(Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static void ClearCache()
		{
			resourceCache.Clear();
		}

        /// <summary>
        ///   Looks up a localized string similar to You can export only Grid lines.
        /// </summary>
        public static string ActionExportNotInGrid {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("ActionExportNotInGrid", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["ActionExportNotInGrid"] = new System.WeakReference(ResourceManager.GetString("ActionExportNotInGrid", resourceCulture));
				}
				return (string)resourceCache["ActionExportNotInGrid"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action needs an object..
        /// </summary>
        public static string ActionNeedsObject {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("ActionNeedsObject", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["ActionNeedsObject"] = new System.WeakReference(ResourceManager.GetString("ActionNeedsObject", resourceCulture));
				}
				return (string)resourceCache["ActionNeedsObject"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action needs an object. Action:{0}.
        /// </summary>
        public static string FormatActionNeedsObject(object arg0) {
            return FormatActionNeedsObject(Culture, arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Action needs an object. Action:{0}.
        /// </summary>
        public static string FormatActionNeedsObject(System.IFormatProvider provider, object arg0) {
            return string.Format(provider,ActionNeedsObject, arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action does not exist in active component..
        /// </summary>
        public static string ActionNotInComponent {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("ActionNotInComponent", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["ActionNotInComponent"] = new System.WeakReference(ResourceManager.GetString("ActionNotInComponent", resourceCulture));
				}
				return (string)resourceCache["ActionNotInComponent"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action does not exist in active component. Action:{0}.
        /// </summary>
        public static string FormatActionNotInComponent(object arg0) {
            return FormatActionNotInComponent(Culture, arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to This action does not exist in active component. Action:{0}.
        /// </summary>
        public static string FormatActionNotInComponent(System.IFormatProvider provider, object arg0) {
            return string.Format(provider,ActionNotInComponent, arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Context Variable is not Boolean: {0}.
        /// </summary>
        public static string ContextVariableInvalidType {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("ContextVariableInvalidType", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["ContextVariableInvalidType"] = new System.WeakReference(ResourceManager.GetString("ContextVariableInvalidType", resourceCulture));
				}
				return (string)resourceCache["ContextVariableInvalidType"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Context Variable is not Boolean: {0}.
        /// </summary>
        public static string FormatContextVariableInvalidType(object arg0) {
            return FormatContextVariableInvalidType(Culture, arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Context Variable is not Boolean: {0}.
        /// </summary>
        public static string FormatContextVariableInvalidType(System.IFormatProvider provider, object arg0) {
            return string.Format(provider,ContextVariableInvalidType, arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current settings are not implemented for TALTALINTools..
        /// </summary>
        public static string CurrentSettingsNotSet {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("CurrentSettingsNotSet", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["CurrentSettingsNotSet"] = new System.WeakReference(ResourceManager.GetString("CurrentSettingsNotSet", resourceCulture));
				}
				return (string)resourceCache["CurrentSettingsNotSet"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Condition needs an attribute: {0}.
        /// </summary>
        public static string ParameterConditionNeedsAttribute {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("ParameterConditionNeedsAttribute", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["ParameterConditionNeedsAttribute"] = new System.WeakReference(ResourceManager.GetString("ParameterConditionNeedsAttribute", resourceCulture));
				}
				return (string)resourceCache["ParameterConditionNeedsAttribute"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Condition needs an attribute: {0}.
        /// </summary>
        public static string FormatParameterConditionNeedsAttribute(object arg0) {
            return FormatParameterConditionNeedsAttribute(Culture, arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Condition needs an attribute: {0}.
        /// </summary>
        public static string FormatParameterConditionNeedsAttribute(System.IFormatProvider provider, object arg0) {
            return string.Format(provider,ParameterConditionNeedsAttribute, arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent must be a WorkWith specific type..
        /// </summary>
        public static string ParentMustBeTransaction {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("ParentMustBeTransaction", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["ParentMustBeTransaction"] = new System.WeakReference(ResourceManager.GetString("ParentMustBeTransaction", resourceCulture));
				}
				return (string)resourceCache["ParentMustBeTransaction"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to   Template Info  : {0}
        ///  {1}.
        /// </summary>
        public static string TemplateErrors {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("TemplateErrors", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["TemplateErrors"] = new System.WeakReference(ResourceManager.GetString("TemplateErrors", resourceCulture));
				}
				return (string)resourceCache["TemplateErrors"].Target;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to   Template Info  : {0}
        ///  {1}.
        /// </summary>
        public static string FormatTemplateErrors(object arg0, object arg1) {
            return FormatTemplateErrors(Culture, arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to   Template Info  : {0}
        ///  {1}.
        /// </summary>
        public static string FormatTemplateErrors(System.IFormatProvider provider, object arg0, object arg1) {
            return string.Format(provider,TemplateErrors, arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown Theme Class Reference: {0} in Node: {1}.
        /// </summary>
        public static string UnknownThemeClassAttribute {
            get {
                return ResourceManager.GetString("UnknownThemeClassAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown Theme Class Reference: {0} in Node: {1}.
        /// </summary>
        public static string FormatUnknownThemeClassAttribute(object arg0, object arg1) {
            return FormatUnknownThemeClassAttribute(Culture, arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown Theme Class Reference: {0} in Node: {1}.
        /// </summary>
        public static string FormatUnknownThemeClassAttribute(System.IFormatProvider provider, object arg0, object arg1) {
            return string.Format(provider,UnknownThemeClassAttribute, arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected Item Parent, Id: {0}.
        /// </summary>
        public static string UnexpectedExportParent {
            get {
                System.WeakReference cached;
                resourceCache.TryGetValue("UnexpectedExportParent", out cached);
                if (cached == null || !cached.IsAlive)
				{
					resourceCache["UnexpectedExportParent"] = new System.WeakReference(ResourceManager.GetString("UnexpectedExportParent", resourceCulture));
				}
				return (string)resourceCache["UnexpectedExportParent"].Target;
            }
        }
    }
}
