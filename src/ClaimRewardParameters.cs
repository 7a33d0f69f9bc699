/// <summary>
/// Options passed when claiming rewards; multiple scales gold by multipleGold, and Default leaves
/// it off.
/// </summary>
public struct ClaimRewardParameters
{
	public bool multiple;

	public ClaimRewardParameters(bool multiple = false)
	{
		this.multiple = multiple;
	}

	public static ClaimRewardParameters Default = new ClaimRewardParameters(false);
}
