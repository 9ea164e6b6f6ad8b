// Stand-in for the SensorHelper asset: the device's rotation as the host set it.
using UnityEngine;

public static class SensorHelper {

	public static bool active { get; private set; }

	public static Quaternion rotation { get; set; } = Quaternion.identity;

	public static void ActivateRotation () {
		active = true;
	}
}
