/// <summary>
/// The plain event signature the menu, the player and the enemies raise their events with.
/// </summary>
public delegate void EventHandler();
