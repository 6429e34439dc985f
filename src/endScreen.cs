using UnityEngine;

public class endScreen : MonoBehaviour
{
	// Set when a player comes back from a race, so that the menu opens the level list.
	public static bool EndingBool;
}
