/*
 * Keeps the child GUIText objects moving with this object's GUITexture: each LateUpdate adds the
 * inset's movement since the previous frame to every child's pixelOffset.
 */
using UnityEngine;

public class MainMenu_GUITextParent : MonoBehaviour {
	public GUITexture parentGUI;
	public GUIText[] texts;
	
	private Vector2 lastParentPos; // Position of the parentGUI in the previous LateUpdate() call

	private void Awake () {
		parentGUI = GetComponent<GUITexture>();
		texts = new GUIText[transform.childCount];
		for (int i = 0; i < texts.Length; i++) {
			texts[i] = transform.GetChild(i).GetComponent<GUIText>();
        }
		lastParentPos = new Vector2(parentGUI.pixelInset.x, parentGUI.pixelInset.y);
	}
	
	private void LateUpdate () {
		if(!(texts != null && texts.Length > 0)) return;
		
		// Calculate position change of the parent
		float posDiffX = lastParentPos.x - parentGUI.pixelInset.x;
		// The difference is old minus new, so it is subtracted below; e.g. an inset x going from
		// 100 to 130 gives -30, and each text shifts by +30.
		float posDiffY = lastParentPos.y - parentGUI.pixelInset.y;

		if (posDiffX != 0 || posDiffY != 0) {
			foreach (GUIText text in texts) {
				if (text == null) continue;
				text.pixelOffset = new Vector2(text.pixelOffset.x - posDiffX, text.pixelOffset.y - posDiffY);
			}
		}
		
		lastParentPos.Set(parentGUI.pixelInset.x, parentGUI.pixelInset.y);
	}
}
