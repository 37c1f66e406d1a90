// Stand-in for the NGUI user-interface plug-in (not its code): the widgets src/ uses, and the taps
// that NGUI's camera sends to the object under the finger.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public enum Type { Simple, Sliced, Tiled, Filled }
	public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite {
	public override Type type { get { return Type.Sliced; } }
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour {
	public float sliderValue = 1f;
}

public class UICheckbox : MonoBehaviour {
	public bool isChecked;
}

public static class UICamera {
	/// <summary>A tap: OnPress(true), OnPress(false) and OnClick, none of them to a disabled button.</summary>
	public static void Tap(GameObject target) {
		UIButton button = target.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		target.SendMessage("OnPress", true);
		target.SendMessage("OnPress", false);
		target.SendMessage("OnClick");
	}
}
