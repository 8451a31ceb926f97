/*
 * Picker tile for a card back or card front style, chosen by isFront and identified by CardNumber.
 * Clicking stores CardNumber as the selected style in GlobalGameManager and shows the tick icon.
 * Start sets the initial tick and, for backs, the tile image for the current game package. Update
 * checks every frame so that only the tile matching the stored index keeps its icon visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSelect : MonoBehaviour
{
    public int CardNumber;
    public bool isFront;
    public GameObject CardIcon;

    public Sprite[] thunder, fair, rock;
    public void OnClickCard()
    {
        Debug.Log("GGGG");
        if (isFront == false)
        {
            // CardNumber is passed as the style index, so it must be a value GlobalGameManager
            // accepts for backs or fronts.
            GlobalGameManager.instance.SetCardBackStyle(CardNumber);
        }
        else
        {
            GlobalGameManager.instance.SetCardFrontStyle(CardNumber);
        }
        GlobalGameManager.instance.cardSelected = true;
        CardIcon.SetActive(true);
    }


    public void OnSelectCard(string code)
    {
    }


    // Start is called before the first frame update
    void Start()
    {
        CardIcon.SetActive(false);
        if (isFront == false)
        {
            if (CardNumber == GlobalGameManager.instance.GetCardBackIndex())
            {
                CardIcon.SetActive(true);
            }
            // The back sprite arrays are indexed by CardNumber, so each array needs an entry at
            // that position; a package not listed here leaves the Image sprite unchanged.
            switch (GlobalGameManager.instance.gamePackage)
            {
                case GamePackage.ThunderRummy:
                    GetComponent<Image>().sprite = thunder[CardNumber];
                    break;
                case GamePackage.FairRummy:
                    GetComponent<Image>().sprite = fair[CardNumber];
                    break;
                case GamePackage.RockRummy:
                    GetComponent<Image>().sprite = rock[CardNumber];
                    break;
            }
        }
        else
        {
            if (CardNumber == GlobalGameManager.instance.GetCardFrontIndex())
            {
                CardIcon.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        var temp = GlobalGameManager.instance.cardSelected;
        
        // Because every tile runs this each frame, selecting one tile turns off the ticks on all
        // the others of the same kind by the next frame.
        if (isFront)
        {
            if (CardNumber != GlobalGameManager.instance.GetCardFrontIndex())
            {
                CardIcon.SetActive(false);
            }
            else
            {
                CardIcon.SetActive(true);
            }
        }
        else
        {
            if (CardNumber != GlobalGameManager.instance.GetCardBackIndex())
            {
                CardIcon.SetActive(false);
            }
            else
            {
                CardIcon.SetActive(true);
            }
        }

        // Every tile resets cardSelected each frame, so a value set by OnClickCard stays true only
        // until the next Update of any tile.
        GlobalGameManager.instance.cardSelected = false;
    }
}
