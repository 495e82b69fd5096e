using Artech.Packages.Patterns.Custom;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXWorkWith.Helpers;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Services;

namespace SyriVia.Patterns.PXWorkWith
{
    class WorkWithDeleteProcess : PatternDeleteProcess
    {
        public override void UpdateParentObject(KBObject parent, PatternInstance instance)
        {
            // Stays null when no instance is given; the updaters below are then skipped.
            PXWorkWithInstance currentPatternInstance = null;
            if (instance != null)
            {
                currentPatternInstance = PXWorkWithInstance.Load(instance);
            }
            base.UpdateParentObject(parent, instance);

            // Both global configs are reloaded from this instance's model (the parent's when no instance
            // is given) before any updater runs,
            // so the cleanup reads this model's settings and not ones left by an earlier instance.
            PXWorkWithSettings Model = PXWorkWithSettings.Get(instance != null ? instance.Model : parent.Model);
            GlobalConfigGeneral.FromXml(Model.ToXmlDocument());
            GlobalWorkWithConfig.FromXml(Model.ToXmlDocument());

            //Eliminar atributos heredados por el WorkWith
            if (parent is Transaction)
            {
                Transaction trn = (Transaction)parent;
                // Only a Transaction parent carries the attributes the work-with added, so other
                // parent kinds skip this cleanup.
                WorkWithTransactionUpdater.Clear(trn);
            }

            // Each generated part is deleted only when its updater says this instance would
            // generate it.
            if (currentPatternInstance != null && SmartDeviceUpdater.CheckToGenerate(currentPatternInstance))
                SmartDeviceUpdater.Delete(currentPatternInstance);
            if (currentPatternInstance != null && PXFlowControllerUpdater.CheckToGenerate(currentPatternInstance))
                PXFlowControllerUpdater.Delete(currentPatternInstance);
        }
    }
}
