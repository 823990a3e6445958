// The scene list the Unity player holds (build settings): 0 splash, 1 game, 2 loading, 3 menu/login.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static Action[] All = { BuildSplash, BuildGame, BuildLoading, BuildMenu };

		public static readonly string[] Names = { "splash", "game", "loading", "menu" };

		// The data sheet that ships with the game (Data/gamedata.json beside the build output), for DatasheetManager.gamedata.
		public static TextAsset GameData()
		{
			return new TextAsset(File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Data", "gamedata.json")));
		}
	}
}
