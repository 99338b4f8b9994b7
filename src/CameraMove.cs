/*
 * Moves the camera vertically each frame toward a target height taken from the players who are
 * still alive, keeping x unchanged and z at -10.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	private Vector3 prev;		
	public GameObject targetObj;
	public GameObject targetObj2;
	private float speed = 0.1f;
	private int HP1;
	private int HP2;

    void Start()
    {
    }
	void LateUpdate(){
		
	}
	
    void Update()
    {
		MyCtrl s = targetObj.GetComponent<MyCtrl>();
		HP1 = s.MyLife;
		MyCtrl s2 = targetObj2.GetComponent<MyCtrl>();
		HP2 = s2.MyLife;
		
		// 目標の位置
		float tPosY = 0.0f;
		// Both alive: the midpoint of their heights; one alive: that player's height; neither
		// alive: 0.
		if(HP1 > 0 && HP2 > 0){
			tPosY = (targetObj.transform.position.y + targetObj2.transform.position.y)/2.0f;
		}
		if(HP1 < 1 && HP2 > 0){
			tPosY = targetObj2.transform.position.y;
		}
		if(HP2 < 1 && HP1 > 0){
			tPosY = targetObj.transform.position.y;			
		}
		if(HP2 < 1 && HP1 < 1){
			tPosY = 0.0f;			
		}

		// 自身の位置
		Vector3 myPos = gameObject.transform.localPosition;
		// Targets below -0.5 are treated as 0, so the camera never follows far downward.
		if(tPosY < -0.5f)
			tPosY = 0.0f;
		// 目標への向き
		float angleX = targetObj.transform.position.x - myPos.x;
		float angleY = tPosY - myPos.y;
		
		//移動方向へ少しずつ向きを変える処理
		float speedY;
		// The step is the sine of the angle to the target, times 0.1. For example, a horizontal
		// gap of 0 and a vertical gap of 2 give sin(90°) × 0.1 = 0.1 units per frame. A larger
		// horizontal gap to targetObj shrinks the step.
		speedY = Mathf.Sin(Mathf.Atan2(angleY,angleX)) * speed;
		
		if( Mathf.Abs(angleX) < 0.1f ){
		}
		// A dead zone of 0.1 stops the camera from jittering around the target.
		if( Mathf.Abs(angleY) < 0.1f ){
			speedY = 0f;
		}
		
		// 座標値を代入する
		myPos.y = myPos.y + speedY;
		myPos.z = -10f;
		gameObject.transform.localPosition = myPos;
    }
}
