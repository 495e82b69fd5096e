/*
 * Two read-only result holders: TemplateHelperFormResult keeps a form string and an element type
 * that are fixed when it is constructed, and TemplateHelperWebFormResult wraps one and exposes its
 * string as HtmlPrevious.
 */
using SyriVia.Patterns;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXTools.Helper
{
    #region TemplateHelperWebFormResult
    /// <summary>
    /// Each property forwards to the wrapped result on every read, so a null formResult fails only
    /// when a property is accessed.
    /// </summary>
    public class TemplateHelperWebFormResult
    {
        private TemplateHelperFormResult m_FormResult;

        public TemplateHelperWebFormResult(TemplateHelperFormResult formResult)
        {
            m_FormResult = formResult;
        }

        public string HtmlPrevious
        {
            get
            {
                return m_FormResult.FormPrevious;
            }
        }

        public TemplateElementType ElementType
        {
            get
            {
                return m_FormResult.ElementType;
            }
        }
    }
    #endregion TemplateHelperWebFormResult

    #region TemplateHelperFormResult
    /// <summary>
    /// Has no setters, so both values stay as the constructor set them.
    /// </summary>
    public class TemplateHelperFormResult
    {
        private string m_FormPrevious;
        private TemplateElementType m_ElementType;

        public TemplateHelperFormResult(string form, TemplateElementType elementType)
        {
            m_FormPrevious = form;
            m_ElementType = elementType;
        }


        public string FormPrevious
        {
            get
            {
                return m_FormPrevious;
            }
        }

        public TemplateElementType ElementType
        {
            get
            {
                return m_ElementType;
            }
        }

    }
    #endregion TemplateHelperFormResult
}
