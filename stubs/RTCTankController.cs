// Stand-in for the Realistic Tank Controller package's tank script: only its speed, which the host sets as
// driving would.
using UnityEngine;

public class RTCTankController : MonoBehaviour
{
	public float speed;
}
