/*
 * At Start, shows the rank of the PlayerManager on the object tagged Player in the assigned label.
 */
using UnityEngine;

public class MainMenu_RankLabel : MonoBehaviour {
	public UILabel rankField;
	private PlayerManager _playerManager;
	

	private void Awake () {
		if (_playerManager == null) _playerManager = GameObject.FindWithTag("Player").GetComponent<PlayerManager>();
	}
	
	private void Start () {
		rankField.text = _playerManager.rank.ToString();
	}
}
