/*
 * Shows live device orientation for inspection. Start activates SensorHelper rotation, then each
 * frame writes the sensor rotation's Euler angles and the raw accelerometer axes into six TextMesh
 * labels and applies the rotation to rotator.
 */
using UnityEngine;

public class GetOrientation : MonoBehaviour {

	public GameObject X;
	public GameObject Y;
	public GameObject Z;

	public GameObject X2;
	public GameObject Y2;
	public GameObject Z2;

	public GameObject rotator;
	// Use this for initialization
	
	void Start()
	{
		SensorHelper.ActivateRotation();
	}
	
	// Update is called once per frame
	void Update ()
	{
		X.GetComponent<TextMesh>().text = "X " + SensorHelper.rotation.eulerAngles.x.ToString();
		Y.GetComponent<TextMesh>().text = "Y " + SensorHelper.rotation.eulerAngles.y.ToString();
		Z.GetComponent<TextMesh>().text = "Z " + SensorHelper.rotation.eulerAngles.z.ToString();

		X2.GetComponent<TextMesh>().text = "aX " + Input.acceleration.x.ToString();
		Y2.GetComponent<TextMesh>().text = "aY " + Input.acceleration.y.ToString();
		Z2.GetComponent<TextMesh>().text = "aZ " + Input.acceleration.z.ToString();

		rotator.transform.rotation = SensorHelper.rotation;

	}
}
