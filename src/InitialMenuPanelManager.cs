/// <summary>
/// Four static flags with no logic of their own; other code reads and sets them directly.
/// </summary>
public static class InitialMenuPanelManager
{
	public static bool leaderboards;
	public static bool shop_vehicle;
	public static bool shop_city;
	public static bool shop_credits;
}
