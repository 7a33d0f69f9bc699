/*
 * Reads a base and an extra number from a parameter dictionary, passing zero as the default for
 * each.
 */
using System.Collections.Generic;

public class FishBaseConfig
{
	public FishBaseConfig(Dictionary<string, object> parameters)
	{
		baseValue = DictionaryConvert.doubleValue(parameters, "base", 0);
		extraValue = DictionaryConvert.doubleValue(parameters, "extra", 0);
	}

	public double baseValue { get; private set; }
	public double extraValue { get; private set; }
}
