// Stand-in for Unity's UI (UnityEngine.UI): the widgets the game's scripts read and write.
namespace UnityEngine.UI {

public class Slider : MonoBehaviour {
	public float value { get; set; }
}

public class ScrollRect : MonoBehaviour {
	public float horizontalNormalizedPosition;
}

public class Image : MonoBehaviour {
	float fill;
	public float fillAmount { get => fill; set => fill = value < 0 ? 0 : value > 1 ? 1 : value; }
}

public class Text : MonoBehaviour {
	public string text;
}
}
