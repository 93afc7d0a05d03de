public class Const {
	public enum MODE {
		MISSION
	}
}
