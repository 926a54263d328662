/*
 * Registers three skins with the DevExpress default skin manager, each one built from XML skin
 * data embedded in this assembly under resource names prefixed "SkinData.".
 */
using DevExpress.Skins;
using DevExpress.Skins.Info;

namespace ValnoLor {
	public class Skins {
		public static void Register() {
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Black", "SkinData.", typeof(Skins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Sharp Plus", "SkinData.", typeof(Skins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("MetroBlack", "SkinData.", typeof(Skins).Assembly, null));
		}
	}
}
