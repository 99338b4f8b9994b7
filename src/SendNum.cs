/*
 * Holds a number as text for other scripts to set and display.
 */
using UnityEngine;
using UnityEngine.UI;

// 数字の表示に使われる
public class SendNum : MonoBehaviour {
	public string number;				// 現在の値の数字表現
}
