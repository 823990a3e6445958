using MonopolyCafe;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
	// The data sheet, read by the game scene as the game reads it (issue 3).
	public class DataSheetTests
	{
		[Theory]
		[InlineData("Stage1Button")]
		[InlineData("Stage2Button")]
		public void TheGameSceneReadsEverySectionWithoutError(string stageButton)
		{
			Play.IntoGame(stageButton);
			Play.Lines("wait 2");
			Assert.Equal("", Play.Exceptions);
			JObject sheet = DatasheetManager.getGameData();
			Assert.Equal(4, Constants.gameOverYear);
			Assert.Equal(175000, Constants.winningCoins);
			foreach (JToken row in sheet["Action Data"])
				Assert.True(ActionsManager.selfRef.var._allCardsList.ContainsKey(row["name"].ToString()));
		}
	}
}
