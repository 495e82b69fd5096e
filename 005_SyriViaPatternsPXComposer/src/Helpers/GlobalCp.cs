using Artech.Packages.Patterns.Engine;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	/// <summary>
	/// What the build reads from the level a generated object comes from: its name and the kind
	/// of object its type makes.
	/// </summary>
	public static class GlobalCp
	{
		/// <summary>
		/// Maps the level's type to an object kind; an unknown type, or an object that is not a
		/// level, is a web panel.
		/// </summary>
		public static Global.ObjType ObjectType(InstanceObject instanceObject)
		{
			if (instanceObject.Object == PXComposerObject.Level)
			{
				LevelElement level = PXComposerInstance.Load(instanceObject.Instance).GetElement<LevelElement>(instanceObject.Element);
				switch (level.Type)
				{
					case LevelElement.TypeValue.Component:
						return Global.ObjType.Component;
					case LevelElement.TypeValue.Popup:
						return Global.ObjType.Popup;
				}
			}
			return Global.ObjType.WebPanel;
		}

		/// <summary>
		/// The level's name, or an empty string for an object that is not a level.
		/// </summary>
		public static string LevelName(InstanceObject instanceObject)
		{
			if (instanceObject.Object == PXComposerObject.Level)
				return PXComposerInstance.Load(instanceObject.Instance).GetElement<LevelElement>(instanceObject.Element).Name;
			return "";
		}
	}
}
