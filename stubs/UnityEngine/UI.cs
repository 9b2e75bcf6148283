// A stand-in for the Unity engine: the UI components the game shows.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	// Shows while enabled
	public class RawImage : Behaviour {
	}
}
