/*
 * Makes the GUITextures on child objects follow this object's GUITexture. Each LateUpdate shifts
 * every child's pixelInset by the parent's movement since the last frame and keeps its width and
 * height.
 */
using UnityEngine;

public class MainMenu_GUITextureParent : MonoBehaviour {
	public GUITexture parentGUI;
	public GUITexture[] textures;
	
	private Vector2 lastParentPos; // Position of the parentGUI in the previous LateUpdate() call

	private void Awake () {
		parentGUI = GetComponent<GUITexture>();
		textures = new GUITexture[transform.childCount];
		for (int i = 0; i < textures.Length; i++) {
			// One entry per child; a child with no GUITexture leaves a null that LateUpdate skips.
			textures[i] = transform.GetChild(i).GetComponent<GUITexture>();
        }
		lastParentPos = new Vector2(parentGUI.pixelInset.x, parentGUI.pixelInset.y);
	}
	
	private void LateUpdate () {
		if(!(textures != null && textures.Length > 0)) return;
		
		// Calculate position change of the parent
		float posDiffX = lastParentPos.x - parentGUI.pixelInset.x;
		float posDiffY = lastParentPos.y - parentGUI.pixelInset.y;
		
		if (posDiffX != 0 || posDiffY != 0) {
			foreach (GUITexture texture in textures) {
				if (texture == null) continue;
				texture.pixelInset = new Rect(texture.pixelInset.x - posDiffX, texture.pixelInset.y - posDiffY, texture.pixelInset.width, texture.pixelInset.height);
			}
		}
		
		lastParentPos.Set(parentGUI.pixelInset.x, parentGUI.pixelInset.y);
	}
}
