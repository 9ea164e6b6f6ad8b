// Stand-in for the SensorHelper asset: the device's rotation as the host set it.
using UnityEngine;

public static class SensorHelper {

	public static Quaternion rotation { get; set; } = Quaternion.identity;

	// Nothing to switch on: the host sets the rotation.
	public static void ActivateRotation () {
	}
}
