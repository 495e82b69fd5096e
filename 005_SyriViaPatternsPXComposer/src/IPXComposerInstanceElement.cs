namespace SyriVia.Patterns.PXComposer
{
    #pragma warning disable 1591 // Debería tener un doc comment pero está mal hecho, ya estoy cansado del warning.
    /// <summary>
    /// Instance Element.
    /// </summary>
    public interface IPXComposerInstanceElement
    {
        /// <summary>
        /// Obtiene la instancia.
        /// </summary>
        PXComposerInstance Instance
        {
            // The owning instance of this element.
            get;
        }

        /// <summary>
        /// Obtiene el padre.
        /// </summary>
        IPXComposerInstanceElement Parent
        {
            // The parent element; for a top-level element this may have no meaningful parent.
            get;
        }

        /// <summary>
        /// Clona el elemento.
        /// </summary>
        /// <returns>Elemento clonado.</returns>
        IPXComposerInstanceElement Clone();
    }
}
