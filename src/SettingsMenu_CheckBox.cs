/*
 * Keeps a checkbox's state in PlayerPrefs under the game object's name. It loads the state on wake
 * and saves it on each toggle and on destroy.
 */
using UnityEngine;

public class SettingsMenu_CheckBox : MonoBehaviour {
	public event EventHandler onClick;
	
	
	public bool EnabledByDefault = true;
	public bool CheckEnabled { get; set; }
	
	public UICheckbox checkBox;
	
	private string _serializedName;
	
	
	void Awake() {
		_serializedName = gameObject.name;
		LoadState();
	}
	
	void OnDestroy() {
		SaveState();
	}
	
	private void ChangeState() {
		CheckEnabled = !CheckEnabled;
		checkBox.isChecked = CheckEnabled;
		SaveState();
	}
	
	private void SaveState() {
		if (CheckEnabled) {
			PlayerPrefs.SetInt(_serializedName, 1);
		} else {
			PlayerPrefs.SetInt(_serializedName, 0);
		}
		PlayerPrefs.Save();
	}
	
	private void LoadState() {
		if (PlayerPrefs.HasKey(_serializedName)) {
			
			// Any stored value other than zero counts as checked; with no stored key,
			// EnabledByDefault decides.
			if (PlayerPrefs.GetInt(_serializedName) == 0) {
				CheckEnabled = false;
			} else {
				CheckEnabled = true;
			}
			
		} else if (EnabledByDefault) {
			CheckEnabled = true;
		} else {
			CheckEnabled = false;
		}
		
		checkBox.isChecked = CheckEnabled;
	}
	
	/// <summary>
	/// The state is toggled and saved before onClick fires, so listeners read the new CheckEnabled.
	/// </summary>
	private void OnClick() {
		ChangeState();
		OnStateChange();
	}
	
	private void OnStateChange() {
		if (onClick != null) {
			onClick();
		}
	}
}
