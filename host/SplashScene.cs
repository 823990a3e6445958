// Scene 0, the splash: SpriteSplashHandler fades its sprite in and out and loads the menu (3) after 3 s.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildSplash()
		{
			SpriteSplashHandler splash = Make.Comp<SpriteSplashHandler>("SplashHandler");
			splash.SPRITE_RENDERER = Make.Comp<SpriteRenderer>("SPRITE_RENDERER", splash.transform);
		}
	}
}
