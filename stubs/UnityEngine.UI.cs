// Stand-in for Unity's UI (UnityEngine.UI): not Unity. Plain components whose handlers the host
// runs when a user clicks a button or moves a slider.
using System;

namespace UnityEngine.UI {

	public class Graphic : Component {
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Image : Graphic {
	}

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool interactable = true;
		public Action onClick;
	}

	public class Slider : Component {
		public float value, maxValue;
		public Graphic targetGraphic;
		public Action<float> onValueChanged;
	}
}
