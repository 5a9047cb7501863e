/// <summary>
/// Stored as MODE from 1 up, and cast straight back to this enum.
/// </summary>
public enum Difficulty {
	EASY = 1,
	NORMAL = 2,
	HARD = 3,
}
