/// <summary>
/// The game states a touch script answers in; GameAll answers in both.
/// </summary>
public enum SPG_TouchMode {
	GameNone = 0,
	GameRun = 1,
	GamePause = 2,
	GameAll = 3,
}
