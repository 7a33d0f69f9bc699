/*
 * Six static strings naming NPC locations: up, down and middle, each on the left and on the right.
 */
using UnityEngine;

public class NPCLocation
{
	public static string NPCLocationLeftUp = "leftup";

	public static string NPCPositionLeftDown = "leftdown";

	public static string NPCPositionLeftMiddle = "leftmiddle";

	public static string NPCLocationRightUp = "rightup";

	public static string NPCPositionRightDown = "rightdown";

	public static string NPCPositionRightMiddle = "rightmiddle";
}
