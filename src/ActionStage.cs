/// <summary>
/// One stage of an action: its type, its length and the components that act during it.
/// </summary>
public class ActionStage {
	public enum Type { Channel, Hold, Execute, Cooldown }
	public Type type;
	public float time;
	public ActionComponent[] components;

	public ActionStage(Type type, float time, ActionComponent[] components) {
		this.type = type;
		this.time = time;
		this.components = components ?? new ActionComponent[0];
	}
}
