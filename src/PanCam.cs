/*
 * Moves the camera to follow the midpoint of the two eye objects, clamped so the view stays inside
 * the level. ShouldIPan decides which axes may move by comparing the level's bottom-right with the
 * screen's. Setup then records the starting camera position and derives clamp limits from the
 * screen corners and the level corner. Each LateUpdate, MarioPan accumulates blob movement; once
 * the accumulated distance exceeds magnitude, the camera's target offset jumps to Distance in that
 * direction and the actual offset eases toward it.
 */
using UnityEngine;


public class PanCam : MonoBehaviour {
	

	public LPParticleGroup Blob;
	
	public GameObject TopLeft;
	public GameObject BottomRight;
	public GameObject LevelBR;
	public EyeDrawer eye;


	public float Constant = 1;

	private bool YaxisPan;
	private bool XaxisPan;
	private Vector3 OrigPos;
	private float Yupperlimit;
	private float Ylowerlimit;
	private float Xupperlimit;
	private float Xlowerlimit;
	
	private float halfgridheight;
	private float halfgridwidth;

	[Header("MarioCam")]
	private Vector2 BlobMovement = Vector2.zero;

	Vector2 BlobLastPos;
	
	Vector2 CamRelativePos = Vector2.zero;
	Vector2 LastCamRelativePos = Vector2.zero;
	
	public float magnitude = 1;

	private float sqrmagnitude;
	public float Distance = 5;
	public float CamPanSpeed = 10;
	public float LerpCurveConstant = 100;
	private float screenaspect;


	public void SetConstant(float con){
		Constant = con;
	}
	public void Setup(){
		
		OrigPos = Camera.main.transform.position;

		// Half the visible height and width, taken from the screen-corner markers.
		halfgridheight = (TopLeft.transform.position.y - BottomRight.transform.position.y) / 2;
		halfgridwidth = (BottomRight.transform.position.x - TopLeft.transform.position.x) / 2;
		
		Yupperlimit = TopLeft.transform.position.y - halfgridheight;
		// The camera centre may not move past a half-screen inside the edges: TopLeft y 10 and
		// BottomRight y 0 give a half-height of 5 and an upper limit of 5, and a level bottom at
		// -20 gives a lower limit of -15.
		Ylowerlimit = LevelBR.transform.position.y + halfgridheight;
		
		Xupperlimit = LevelBR.transform.position.x - halfgridwidth;
		Xlowerlimit = TopLeft.transform.position.x + halfgridwidth;
		
		BlobLastPos = DetermineBlobPosition ();
		// Squared so it can be compared with sqrMagnitude without a square root.
		sqrmagnitude = Mathf.Pow (magnitude, 2);
		
		screenaspect = halfgridheight / halfgridwidth;
	}
	
	public bool ShouldIPan(){
		if (LevelBR.transform.position.x > BottomRight.transform.position.x) {
			XaxisPan = true;
		}
		if (LevelBR.transform.position.y < BottomRight.transform.position.y) {
			YaxisPan = true;
		}		
		
		if (XaxisPan || YaxisPan) {
			return true;
		}else{
			return false;
		}
	}
	
	private Vector2 DetermineBlobPosition(){
		float midY = (eye.Eye2.transform.position.y+eye.Eye3.transform.position.y)/2;
		float midX = (eye.Eye2.transform.position.x+eye.Eye3.transform.position.x)/2;
		return new Vector2 (midX, midY);
	}
	
	
	
	private void MarioPan(){
		Vector2 position = DetermineBlobPosition ();

		BlobMovement = BlobMovement + (position - BlobLastPos);
		BlobLastPos = position;
		

		// With magnitude 1 and Distance 5, accumulated movement of (0.8, 0.6) has a squared length
		// of exactly 1 and does not trigger; the next move past it sets the offset 5 units ahead
		// and clears the accumulation.
		if (BlobMovement.sqrMagnitude > sqrmagnitude) {
			CamRelativePos = BlobMovement.normalized * Distance;
			BlobMovement = Vector2.zero;
		}
		
		LastCamRelativePos = LerpRelativePos ();
		Vector2 targetpos = position + LastCamRelativePos;

		Camera.main.transform.position = MoveCamwithinbounds (targetpos.x, targetpos.y);
	}
	
	Vector2 LerpRelativePos() {
		if(CamRelativePos!=LastCamRelativePos){
			var direction = CamRelativePos - LastCamRelativePos ;
			var sqrdis = direction.sqrMagnitude;
			// The step grows with the squared gap, so far targets are reached faster: a gap of 5
			// with dt 0.02, CamPanSpeed 10 and LerpCurveConstant 100 gives 0.2 + 0.25 = 0.45.
			var speed = CamPanSpeed*Time.deltaTime + sqrdis/LerpCurveConstant;
			
			// Snaps to the target once the remaining gap is shorter than one step, so it never
			// overshoots.
			if (Mathf.Sqrt (sqrdis) < speed){
				return CamRelativePos;
			}
			var newpos =LastCamRelativePos + (direction.normalized * speed);
			return newpos;
		} else {
			return CamRelativePos;
		}
	}

	public Vector3 MoveCamwithinbounds(float targetX, float targetY){
		// Axes not allowed to pan stay at the recorded start, and z always does.
		float moveX = OrigPos.x;
		float moveY = OrigPos.y;
		
		if (YaxisPan) {
			if (targetY > Yupperlimit) {
				moveY = Yupperlimit;
			} else if (targetY < Ylowerlimit) {
				moveY = Ylowerlimit;
			} else {
				moveY = targetY;
			}
		}
		
		if (XaxisPan) {
			if (targetX > Xupperlimit) {
				moveX = Xupperlimit;
			} else if (targetX < Xlowerlimit) {
				moveX = Xlowerlimit;
			} else {
				moveX = targetX;
			}
		}
		return new Vector3(moveX,moveY,OrigPos.z);
	}
	private void RegularPan(){
		Vector2 vel = Blob.GetVelocity();
		
		float midY = (eye.Eye2.transform.position.y+eye.Eye3.transform.position.y)/2;
		float midX = (eye.Eye2.transform.position.x+eye.Eye3.transform.position.x)/2;
		float targetY = midY + vel.y*Constant;
		float targetX = midX + vel.x*Constant;
		MoveCamwithinbounds (targetX, targetY);
	}
	
	void LateUpdate() {
		MarioPan ();
	}
}
