/*
 * Shows the second of two button sets when the saved upravlenie value is 1; otherwise it shows the
 * first.
 */
using UnityEngine;


public class ControllerType : MonoBehaviour {
	public GameObject[] btns;
	// Use this for initialization
	void Start () {
		int upravlenie = PlayerPrefs.GetInt("upravlenie");
		if (upravlenie == 1) {
			btns[0].SetActive(false);
			btns[1].SetActive(true);
		}
		else{
			btns[0].SetActive(true);
			btns[1].SetActive(false);
		}
	}
}
