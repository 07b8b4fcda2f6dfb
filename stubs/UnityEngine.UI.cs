// Stand-in for Unity's UI: the Text and Slider members that src/ calls. Nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		public float value;
	}
}
