/// <summary>
/// Holds the game's bundle identifier and display name as string constants.
/// </summary>
public class Constants {

	public const string GAME_BUNDLE_ID = "com.gamestudio.example.rescue";

	public const string GAME_NAME = "Example Rescue Game";
}
