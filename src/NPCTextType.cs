/*
 * Holds the string key for the NPC text type.
 */
using UnityEngine;

public class NPCTextType
{
	public static string NPCTextTypeNPC = "npc";
}
