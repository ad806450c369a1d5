/// <summary>
/// The touch phases SPG_TouchUpdate sends: down, then move each held frame, then up.
/// </summary>
public enum SPG_TouchState {
	KeyDown = 0,
	KeyMove = 1,
	KeyUp = 2,
}
