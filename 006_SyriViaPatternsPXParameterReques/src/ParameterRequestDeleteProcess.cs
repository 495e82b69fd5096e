using System.Resources;

using Artech.Udm.Framework;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.BL.Framework;
using Artech.Architecture.BL.Framework.Services;
using Artech.Architecture.UI.Framework.Services;

using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Services;

using Artech.Common;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Templates;
using Artech.Common.Helpers.Strings;
using Artech.Common.Helpers.Structure;


using Artech.Patterns.WorkWithDevices.Objects;
using Artech.Patterns.WorkWithDevices.Parts;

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
