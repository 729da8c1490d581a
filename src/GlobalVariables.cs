/// <summary>
/// Shared preference key names, held as static strings.
/// </summary>
public class GlobalVariables
{
	public static string sTotalCoinsAvaliable = "totalcoins";
	public static string sTrainsUnlockedString = "TrainsUnlocked";
}
