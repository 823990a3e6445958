// Scene 2, loading: LoadingScene loads the game scene (1) asynchronously and fills its bar meanwhile.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLoading()
		{
			Transform canvas = Make.Comp<Canvas>("Canvas").transform;
			LoadingScene loading = canvas.gameObject.AddComponent<LoadingScene>();
			loading.progressText = Make.Text("progressText", canvas);
			loading.brewingText = Make.Text("brewingText", canvas);
			loading.loadingBar = Make.Comp<Image>("loadingBar", canvas).gameObject;
			loading.foam = Make.Obj("foam", canvas);
		}
	}
}
