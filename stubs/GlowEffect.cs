// Stand-in for the engine's glow image effect (not its code): the settings the game changes; the
// image itself is not rendered here.
using UnityEngine;

public class GlowEffect : MonoBehaviour {
	public float glowIntensity = 1.5f;
	public Color glowTint = new Color(1f, 1f, 1f, 0f);
}
