using UnityEngine;

public class Player : MonoBehaviour
{
	// The race's result for the "Ending" scene: 0 is a loss.
	public static int winlose;
}
