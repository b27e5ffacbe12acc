using Xunit;

public class JobTests
{
	[Fact]
	public void StartOpensTheTitleWithHighScoresAndMusic ()
	{
		string output = Player.Play ("wait 1;show");
		Assert.Contains ("play Sound/BGM/Title (loop)", output);
		Assert.Contains ("text Text_HighScoreEasy: 0 pts", output);
		Assert.Contains ("button ButtonStartHard \"Hard\" [on]", output);
	}

	[Fact]
	public void StartingAGameShowsTheBannerCoinsAndLevel ()
	{
		string output = Player.Play ("wait 0.5;click StartNormal;wait 0.6;show");
		Assert.Contains ("text Signboard_XY: GameStart(Eng)", output);
		Assert.Contains ("text Text_Coins: ●0", output);
		Assert.Contains ("text Text_Level: R.6", output);
		Assert.Contains ("sound Sound/SE/StageStart", output);
	}
}
