// Stand-in for the ControlFreak2 input package: GetKey answers from the keys that the host holds for one frame.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return Held.Contains(key);
		}
	}
}
