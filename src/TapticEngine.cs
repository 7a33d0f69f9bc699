/*
 * Exposes parameterless static haptic trigger methods on a Unity MonoBehaviour, next to a native
 * _PlayTaptic entry point that takes a type string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;


public class TapticEngine : MonoBehaviour
{
	/// <summary>
	/// The __Internal library name makes the runtime look up _PlayTaptic in the app's own native
	/// binary.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _PlayTaptic(string type);


	public static void TriggerWarning()
	{
	}

	public static void TriggerError()
	{
	}

	public static void TriggerSuccess()
	{
	}

	public static void TriggerLight()
	{
	}

	public static void TriggerMedium()
	{
	}

	public static void TriggerHeavy()
	{
	}

	public static void TriggerSelectionChange()
	{
	}
}
