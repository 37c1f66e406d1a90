using UnityEngine;

/// <summary>
/// Puts on the player the armor equipped in the menu ("armor_slot_armor"), or the first armor when
/// none is saved, so an armor effect is always registered with the player's armor.
/// </summary>
public class ArmorSlot : MonoBehaviour {
	public PlayerArmor ArmorScript;
	public GameObject[] ArmorPrefabs;
	
	private void Awake () {
		if (!ArmorScript) ArmorScript = GetComponent<PlayerArmor>();
	}
	
	private void Start () {
		GameObject armor = ArmorPrefabs[0];
		foreach (GameObject prefab in ArmorPrefabs) {
			if (prefab.name == PlayerPrefs.GetString("armor_slot_armor")) armor = prefab;
		}
		
		GameObject armorObject = (GameObject)Instantiate(armor, transform.position, transform.rotation);
		armorObject.transform.parent = transform;
	}
}
