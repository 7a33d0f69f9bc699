/*
 * Holds one fish's tuning, read from a parameter dictionary: five growth curves, two movement
 * values and the two level caps. It derives per-level values from these curves. Output, speed and
 * both upgrade costs grow geometrically with level, while experience grows linearly, and level 1
 * gives each curve's base value.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishConfig
{

	public FishConfig (Dictionary<string, System.Object> parameters)
	{
		output = new FishBaseConfig(DictionaryConvert.dictionaryValue(parameters, "output"));
		speed = new FishBaseConfig(DictionaryConvert.dictionaryValue(parameters, "speed"));
		speedCost = new FishBaseConfig(DictionaryConvert.dictionaryValue(parameters, "speedCost"));
		outputCost = new FishBaseConfig(DictionaryConvert.dictionaryValue(parameters, "outputCost"));
		exp = new FishBaseConfig(DictionaryConvert.dictionaryValue(parameters, "exp"));
		moveSpeed = DictionaryConvert.floatValue(parameters, "moveSpeed");
		moveCount = DictionaryConvert.floatValue(parameters, "moveCount");
		speedMaxLevel = DictionaryConvert.intValue(parameters, "speedMaxLevel");
		outputMaxLevel = DictionaryConvert.intValue(parameters, "outputMaxLevel");
	}

	public FishBaseConfig output {
		get;
		private set;
	}

	public FishBaseConfig speed {
		get;
		private set;
	}

	public FishBaseConfig speedCost {
		get;
		private set;
	}

	public FishBaseConfig outputCost {
		get;
		private set;
	}

	public FishBaseConfig exp {
		get;
		private set;
	}

	public float moveSpeed {
		get;
		private set;
	}

	public float moveCount {
		get;
		private set;
	}

	public int speedMaxLevel {
		get;
		private set;
	}

	public int outputMaxLevel {
		get;
		private set;
	}

    #region 计算方法
	/// <summary>
	/// Geometric curve: with baseValue 10 and extraValue 1.5, level 3 gives 10 * 1.5^2 = 22.5, and
	/// level 1 yields baseValue.
	/// </summary>
	public double getOutputCost (int level)
	{
		return outputCost.baseValue * Mathd.Pow (outputCost.extraValue, level - 1);
	}

	public double getOutput (int level)
	{
		return output.baseValue * Mathd.Pow (output.extraValue, level - 1);
	}

	public double getSpeedCost (int level)
	{
		return speedCost.baseValue * Mathd.Pow (speedCost.extraValue, level - 1);
	}

	public double getSpeed (int level)
	{
		return speed.baseValue * Mathd.Pow (speed.extraValue, level - 1);
	}

	public double getExp (int level)
	{
		// Linear rather than geometric: with baseValue 5 and extraValue 2, level 4 gives 5 + 2 * 3
		// = 11.
		return exp.baseValue + exp.extraValue * (level - 1);
	}
    #endregion
}
