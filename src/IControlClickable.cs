/// <summary>
/// A menu control that can be clicked, and switched off while a popup is open.
/// </summary>
public interface IControlClickable {
	event EventHandler onClick;
	void SetEnabled(bool value);
}
