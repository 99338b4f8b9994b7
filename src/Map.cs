/*
 * Shows a stage title screen: it spawns the title object at triple scale with its titleNo set to
 * stageNo, then loads NextStage once 10 seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Map : MonoBehaviour {

	public int stageNo;
	public GameObject titleObj;
	public string NextStage;


	float cntTime;
	float waitTime = 10f;

	// Use this for initialization
	void Start () {
		GameObject title =  Instantiate(titleObj, new Vector3(0, -0.5f, 0), transform.rotation);
			title.transform.localScale = new Vector3(3, 3, 3);
		title myTitle = title.gameObject.GetComponent<title>(); 
		myTitle.titleNo = stageNo;

	}
	
	// Update is called once per frame
	void Update () {
		cntTime += Time.deltaTime;
		if (cntTime > waitTime) {
			SceneManager.LoadScene(NextStage);
		}		
	}

}
