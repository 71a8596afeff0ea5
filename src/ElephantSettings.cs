/*
 * Unity asset holding a game ID and a game secret string.
 */
using UnityEngine;

public class ElephantSettings : ScriptableObject
{
	public string GameID;
	public string GameSecret;
}
