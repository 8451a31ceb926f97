/*
 * Handles a bonus screen's filter dropdown. Choosing an option copies its label into the filter
 * text and closes the panel; the filter button toggles the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class mybonus_mnager_screen : MonoBehaviour
{
    public Text filtertext;
    public GameObject filterpnl;
    public void chnagefilter(Text txt)
    {
        filtertext.text = txt.text;
        filterpnl.SetActive(false);

    }
    public void click_expand_filter()
    {
        if (filterpnl.active)
        {
            filterpnl.SetActive(false);
        }
        else
        {
            filterpnl.SetActive(true);
        }

    }
}
