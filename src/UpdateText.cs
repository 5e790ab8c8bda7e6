/*
 * Shows the speed and aim angle of player "1" or "2", chosen by this object's name, through
 * SetText. The angle is the object's z rotation shifted by 90 degrees, plus for player 1 and minus
 * for player 2, to one decimal place.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateText : MonoBehaviour {

    public Text speed;
    public Text angle;

    public GameObject player;
    public FireShell fireShell;

	// Use this for initialization
	void Start () {
        if (gameObject.name == "Player-1-Text")
        {
            player = GameObject.Find("1");
            fireShell = player.GetComponent<FireShell>();
        }
        else
        {
            player = GameObject.Find("2");
            fireShell = player.GetComponent<FireShell>();
        }

        SetText();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void SetText()
    {
        if (player.name == "1")
        {
            speed.text = fireShell.speed.ToString("0.0");
            float angle1 = player.transform.rotation.eulerAngles.z;
            if (angle1 < 0)
            {
                angle1 += 360;
            }
            // For example, z 300 gives 390 % 360 = 30, and z 200 gives 290, which becomes -70.
            angle1 = (angle1 + 90) % 360;
            if (angle1 > 180)
            {
                angle1 -= 360;
            }
            angle.text = angle1.ToString("0.0");
        }
        else if (player.name == "2")
        {
            speed.text = fireShell.speed.ToString("0.0");
            float angle2 = player.transform.rotation.eulerAngles.z;
            if (angle2 < 0)
            {
                angle2 += 360;
            }
            // C# remainder keeps the dividend's sign, so z 30 gives -60, while z 300 gives 210,
            // which becomes -150.
            angle2 = (angle2 - 90) % 360;
            if (angle2 > 180)
            {
                angle2 -= 360;
            }
            angle.text = angle2.ToString("0.0");
        }
    }
}
