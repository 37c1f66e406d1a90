/// <summary>
/// Popup show and hide events; MainMenu_UpgradePopup raises them around toggling its anchor.
/// </summary>
public interface IPopupable {
	event EventHandler onShowPopup;
	event EventHandler onHidePopup;
}
