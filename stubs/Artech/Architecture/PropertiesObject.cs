// Stand-in for the host IDE's API: an object whose properties are kept by name.
using System;
using Artech.Common.Properties;
using System.Collections.Generic;

namespace Artech.Common.Properties
{
	public partial class PropertiesObject : IPropertyBag
	{
		protected readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public virtual object this[string name] { get => GetPropertyValue(name); set => SetPropertyValue(name, value); }
		public virtual object GetPropertyValue(string name) => m_Properties.TryGetValue(name, out var v) ? v : null;
		public virtual T GetPropertyValue<T>(string name) => PropertyValueConverter.Convert<T>(GetPropertyValue(name));
		public virtual void SetPropertyValue(string name, object value) => m_Properties[name] = value;
		public void SetPropertyValue<T>(string name, T value) => SetPropertyValue(name, (object)value);
		public virtual void SilentSetPropertyValue(string name, object value) => SetPropertyValue(name, value);
		public virtual bool IsPropertyDefault(string name) => !m_Properties.ContainsKey(name);
		public virtual void ResetProperty(string name) => m_Properties.Remove(name);
		public virtual void SilentResetProperty(string name) => ResetProperty(name);
		public virtual IEnumerable<string> PropertyNames => m_Properties.Keys;
	}
}
