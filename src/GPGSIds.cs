/// <summary>
/// The ids that the Play Games setup generates into the project.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_highscore = "leaderboard_highscore";
}
