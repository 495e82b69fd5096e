using Artech.Common.Helpers.Errors;
using Artech.Common.Helpers.IO;
using System.Resources;

using Artech.Udm.Framework;
using Artech.Udm.Framework.UI;
using Artech.Architecture.Common.Categories;
using Artech.Architecture.Common.Collections;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Helpers;
using Artech.Architecture.Common.Events;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Parts;
using Artech.Architecture.Common.Resources;
using Artech.Architecture.Common.Search;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.SuggestionProviders;
using Artech.Architecture.Common.Helpers.Resources;
using Artech.Architecture.Common.Entities;
using Artech.Architecture.BL.Framework;
using Artech.Architecture.BL.Framework.Helpers;
using Artech.Architecture.BL.Framework.Objects;
using Artech.Architecture.BL.Framework.Services;
using Artech.Architecture.UI.Framework.Services;
using Artech.Architecture.UI.Framework.Wizards;

using Artech.Genexus.Common;
using Artech.Genexus.Common.Constants;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Services;
using Artech.Genexus.Common.Strategies;
using Artech.Genexus.Common.Entities;
using Artech.Genexus.Common.Parts.SD;

using Artech.Common;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Enum;
using Artech.Common.Helpers.OS;
using Artech.Common.Helpers.Patterns;
using Artech.Common.Helpers.Templates;
using Artech.Common.Io;
using Artech.Common.Helpers.Strings;
using Artech.Common.Helpers.Structure;
using Artech.Common.Resources;
using Artech.Common.Type;

using Artech.Patterns.MasterPages.Objects;
using Artech.Patterns.MasterPages.Parts;

using Artech.Patterns.WorkWithDevices.Model;
using Artech.Patterns.WorkWithDevices.Model.Business;
using Artech.Patterns.WorkWithDevices.Model.Combo;
using Artech.Patterns.WorkWithDevices.Model.Containers;
using Artech.Patterns.WorkWithDevices.Model.Events;
using Artech.Patterns.WorkWithDevices.Model.Expression;
using Artech.Patterns.WorkWithDevices.Model.Presentation;
using Artech.Patterns.WorkWithDevices.Objects;
using Artech.Patterns.WorkWithDevices.Parts;
using Artech.Patterns.WorkWithDevices.Services;

using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// When a pattern instance is deleted, removes the smart-device panels built for its levels.
    /// </summary>
    internal class ParameterRequestDeleteProcess : PatternDeleteProcess
    {
        public override void UpdateParentObject(KBObject parent, PatternInstance instance)
        {
            PXParameterRequestInstance prInstance = null;
            // A null instance leaves prInstance null, and nothing is deleted.
            if(instance != null)
            {
                prInstance = PXParameterRequestInstance.Load(instance);
            }

            // This check only skips the loop when no level is flagged. The flag is still tested
            // per level, so only levels currently marked GenerateSD have their panel deleted.
            if(prInstance != null && SmartDeviceUpdater.CheckToGenerate(prInstance))
            {
                foreach(LevelElement level in prInstance.Levels)
                {
                    if (level.GenerateSD)
                    {
                        SmartDeviceUpdater.Delete(prInstance, level);
                    }
                }
            }
        }
    }
}
