/*
 * Steps through pages of the score table, held zero-based and shown one-based in the input field.
 * Every change clamps the page to 0 to 99 and asks hsc for that page.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreButtons : MonoBehaviour {

    public InputField pageNumber;

    public HSController hsc;

    int page;

	// Use this for initialization
	void Start () {
        pageNumber.text = (page+1).ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetPage()
    {
        int entered;
        if (!int.TryParse(pageNumber.text, out entered))
        {
            // Text that is not a number keeps the current page; for example "abc" on page 3 gives
            // entered 3.
            entered = page + 1;
        }

        page = entered - 1;

        if (page < 0)
        {
            page = 0;
        }
        else if (page > 99)
        {
            page = 99;
        }
        
        GetPage();
    }

    public void NextPage()
    {
        page++;

        if (page > 99)
        {
            page = 99;
        }

        GetPage();
    }

    public void PreviousPage()
    {
        page--;

        if (page < 0)
        {
            page = 0;
        }

        GetPage();
    }

    public void GetPage()
    {
        hsc.GetScoreTable(page);

        pageNumber.text = (page+1).ToString();
    }
}
