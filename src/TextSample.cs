using UnityEngine;
using UnityEngine.UI;
// テキストを使用する場合は必ず記述

public class TextSample : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
	void Update ()
    {
		// 1/deltaTime is the frame rate; 0.02 s per frame shows 50.
		float fpsTmp = 1f / Time.deltaTime ;
        GetComponent<Text>().text = "点数" + fpsTmp + ":" + MainGameCtrl.GameScore;
			
    }

}
