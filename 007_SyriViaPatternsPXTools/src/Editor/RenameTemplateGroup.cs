#region ENVIRONMENT
/*-----------------------------------------------------------------------
 * ENVIRONMENT
 * Artech.Common.Framework                  - Artech Common Framework
 * Artech.Common.Properties                 - Artech Common Properties
 * Artech.Packages.Patterns                 - Artech Patterns
 * Artech.Packages.Patterns.Custom          - Artech Patterns
 *---------------------------------------------------------------------*/
#endregion

#region USED NAMESPACES
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;
using SyriVia.Patterns.PXTools.Forms;
#endregion

namespace SyriVia.Patterns.PXTools.Editor
{
  //+--------------------------------------------------------------------------+
  //| RENAME TEMPLATE GROUP
  //+--------------------------------------------------------------------------+
  public class RenameTemplateGroup : PatternEditorCommand
  {
    public RenameTemplateGroup(PatternInstanceElement onElement)
      : base(onElement)
    {

    }

    public override string Text
    {
      get
      {
        return "Rename Template Group...";
      }
    }

    /// <summary>
    /// Reads the current name from the element's "Name" attribute and passes it, with the element,
    /// to TemplateGroupNameManager, which does the renaming.
    /// </summary>
    public override void Exec(Artech.Common.Framework.Commands.CommandData cmdData)
    {
      // This cast throws if the attribute holds a value that is not a string. A missing attribute
      // gives a null name.
      string groupName = (string)base.BaseElement.Attributes["Name"];
      TemplateGroupNameManager.Rename(groupName, base.BaseElement);
    }

	}


}
