/*
 * Holds the menu state and the total score. At Start and on every ChangeState, screens whose state
 * matches the active one are enabled and all others are disabled; only then is onChangeState
 * raised. ChangeTotalScore adds the amount and raises onScoreChanged. Instance is set in Awake, so
 * listeners subscribe in their Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenu_Manager : MonoBehaviour {
	
	public delegate void EventHandler ();

	public event EventHandler onScoreChanged;
	public event EventHandler onChangeState;
	
	public static List<IControlClickable> clickableControls;
	public static MainMenu_Manager Instance;
	
	public MainMenu_Screen[] screens;
	
	public MainMenu_Screen ActiveScreen { get; set; }
	public MenuState ActiveState;
	
	public int TotalScore { get; set; }

	public enum MenuState {
		Main,
		Store,
		Play,
	}
	
	private void Awake () {
		Instance = this;
		
		// Static, so it outlives this object; it is created once and emptied in OnDestroy rather
		// than replaced.
		if (clickableControls == null) clickableControls = new List<IControlClickable>();
	}
	
	private void Start () {
		foreach (MainMenu_Screen ms in screens) {
			if (ms.state == ActiveState) {
				ms.EnableScreen();
			} else {
				ms.DisableScreen();
			}
		}
	}
	
	private void OnDestroy () {
		clickableControls.Clear();
	}
	
	public void ChangeState (MenuState targetState) {
		ActiveState = targetState;
		foreach (MainMenu_Screen ms in screens) {
			if (ms.state == targetState) {
				ms.EnableScreen();
			} else {
				ms.DisableScreen();
			}
		}
		
		OnChangeState();
	}
	
	public void ChangeTotalScore (int amount) {
		TotalScore = TotalScore + amount;
		OnScoreChanged();
	}
	
	private void OnScoreChanged () {
		if(onScoreChanged != null) onScoreChanged();
	}
	
	private void OnChangeState () {
		if(onChangeState != null) onChangeState();
	}
}
