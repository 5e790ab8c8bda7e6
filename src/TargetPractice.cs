using UnityEngine;

public class TargetPractice : MonoBehaviour {

    FireShell player1;
    FireShell player2;
	// Use this for initialization
	void Start () {
        // Both player objects must exist under the names "1" and "2" when this starts.
        GameObject.Find("1").BroadcastMessage("SinglePlayer");
        GameObject.Find("2").BroadcastMessage("SinglePlayer");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
