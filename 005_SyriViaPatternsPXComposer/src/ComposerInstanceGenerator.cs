using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
    class ComposerInstanceGenerator : DefaultInstanceGenerator
    {
        public override void Generate(Artech.Architecture.Common.Objects.KBObject baseObject, PatternInstance instance)
        {
            // Works on a typed wrapper and writes it back into the pattern instance after
            // generation, so edits persist.
            PXComposerInstance currentInstance = new PXComposerInstance(instance);

            Generate(currentInstance);

            currentInstance.SaveTo(instance);
        }

        // A new instance holds one level, a web panel with the level's defaults and its form.
        private void Generate(PXComposerInstance instance)
        {
            instance.Levels.Add(new LevelElement());
        }
    }
}
