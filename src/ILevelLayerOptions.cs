/// <summary>
/// A level's layer sets who controls a unit before play: the player or an AI type.
/// </summary>
public interface ILevelLayerOptions {
	string[] GetOptions();
	int GetCurrentOption();
	void ApplyOption(int option);
}

/// <summary>
/// Marks a unit that gives the computer opponents its timing information.
/// </summary>
public interface IGiveAIInfo {}
