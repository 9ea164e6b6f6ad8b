/*
 * Per-level data read by other scripts: the timing flag and duration, the level's bottom-right
 * corner, and the hero and goal positions.
 */
using UnityEngine;

public class LevelContents : MonoBehaviour {

	public bool IsLevelTimed;
	public float LevelTime;
	public Vector3 LevelBottomRight;
	public Vector3 HeroPos;
	public Vector3 GoalPos;
}
