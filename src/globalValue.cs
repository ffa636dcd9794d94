using UnityEngine;
using UnityEngine.UI;

public class globalValue : MonoBehaviour {
	/// <summary>
	/// Static fields, so these values persist across scene loads unreset.
	/// </summary>
	public static bool isMusic = true;
	public static bool isVibrate = true;
	public static bool gameIsOver = false;
	public static bool trailStopper = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	   
	}
}
