/*
 * Lets plus and minus controls step an integer sensitivity between MinSens and MaxSens. The value
 * is shown as a two-digit label and kept in PlayerPrefs under the game object's name. It is read
 * on wake and written back on destroy.
 */
using UnityEngine;

public class SettingsMenu_Sensitivity : MonoBehaviour {
	
	public int SensValue { get; set; }
	
	public GameObject PlusButton;
	public GameObject MinusButton;
	public UILabel ValueText;
	
	private IControlClickable _plusButton;
	private IControlClickable _minusButton;
	
	public int DefaultValue = 5;
	public int MinSens = 1;
	public int MaxSens = 10;
		
	private string VarName;
	
	void Awake() {
		VarName = gameObject.name;
		
		if (PlayerPrefs.HasKey(VarName)){
			// The stored value is taken as it is; the range only limits the plus and minus steps.
			SensValue = PlayerPrefs.GetInt(VarName);
		} else {
			SensValue = DefaultValue;
		}
		
		foreach(var componment in PlusButton.GetComponents<MonoBehaviour>()) {
			if (componment is IControlClickable) {
				_plusButton = componment as IControlClickable;
			}
		}
		
		foreach(var componment in MinusButton.GetComponents<MonoBehaviour>()) {
			if (componment is IControlClickable) {
				_minusButton = componment as IControlClickable;
			}
		}
		
		// The "00" format pads to two digits, so 5 shows as "05" and 10 as "10".
		ValueText.text = string.Format("{0:00}", SensValue);
		_plusButton.onClick += AddSensitivity;
		_minusButton.onClick += SubSensitivity;
	}
	
	void OnDestroy() {
		_plusButton.onClick -= AddSensitivity;
		_minusButton.onClick -= SubSensitivity;
		
		PlayerPrefs.SetInt(VarName, SensValue);
	}
	
	private void AddSensitivity() {
		// At MaxSens a press leaves the value unchanged but still refreshes the label.
		if (SensValue < MaxSens) {
			SensValue += 1;
		}
			
		ValueText.text = string.Format("{0:00}", SensValue);
	}
	
	private void SubSensitivity() {
		if (SensValue > MinSens) {
			SensValue -= 1;
		}
		
		ValueText.text = string.Format("{0:00}", SensValue);
	}
}
