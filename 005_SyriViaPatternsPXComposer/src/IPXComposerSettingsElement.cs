namespace SyriVia.Patterns.PXComposer
{
    #pragma warning disable 1591 // Debería tener un doc comment pero está mal hecho, ya estoy cansado del warning.
    /// <summary>
    /// Settings Element.
    /// </summary>
    public interface IPXComposerSettingsElement
    {
        /// <summary>
        /// Obtiene Settings.
        /// </summary>
        PXComposerSettings Settings
        {
            // The settings object this element belongs to.
            get;
        }

        /// <summary>
        /// Obtiene el padre.
        /// </summary>
        IPXComposerSettingsElement Parent
        {
            // The parent settings element in the settings tree.
            get;
        }

        /// <summary>
        /// Clona el elemento.
        /// </summary>
        /// <returns>Elemento clonado.</returns>
        IPXComposerSettingsElement Clone();
    }
}
