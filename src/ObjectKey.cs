/// <summary>
/// Holds the string keys for resources and object kinds so that lookups share one spelling.
/// </summary>
public static class ObjectKey{
	public const string gold = "resourceGold";
	public const string exp = "resourceExp";
	public const string gem = "resourceGem";

	public const string food = "food";
	public const string chef = "chef";
	public const string timeProp = "timeProp";
}
