using System;

/// <summary>
/// Apple's computer opponents: a type is an AIInput of its index as difficulty.
/// </summary>
public class AppleAI {
	public enum Type { Training, Easy, Hard }

	public static UnitInput CreateAI(Unit unit, Type type) {
		return new AIInput(unit, GetDifficulty(type));
	}
	public static int GetDifficulty(Type type) {
		return (int)type;
	}
	public static Type GetAIByDifficulty(int difficulty) {
		return (Type)Math.Max(0, Math.Min(difficulty, (int)Type.Hard));
	}
}

/// <summary>
/// Pear's computer opponents: a type is an AIInput of its index as difficulty.
/// </summary>
public class PearAI {
	public enum Type { Training, Easy, Hard }

	public static UnitInput CreateAI(Unit unit, Type type) {
		return new AIInput(unit, GetDifficulty(type));
	}
	public static int GetDifficulty(Type type) {
		return (int)type;
	}
	public static Type GetAIByDifficulty(int difficulty) {
		return (Type)Math.Max(0, Math.Min(difficulty, (int)Type.Hard));
	}
}
