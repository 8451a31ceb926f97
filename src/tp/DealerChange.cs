/*
 * Lets the player pick a dealer image for a fee of 10: ChangeDealerOnClick stores the chosen index
 * and opens a confirmation panel with its preview. SetGirlButton(1) cancels, and SetGirlButton(2)
 * checks the balance, deducts the fee locally and sends a "ladies" socket event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tp
{
	public class DealerChange : MonoBehaviour
    {
		public Sprite[] dealerGirls;
        public Image buttonImage;
        public Image setWinGirl;
        public Animator anim;
        public GameObject mainpanel;
        public GameObject setgirlPanel;
        public GameObject errorPanel;
        /// <summary>
        /// Indexed by the same sele as dealerGirls, so both arrays must list choices in the same
        /// order.
        /// </summary>
        public string[] girlnames = { "Deise", "Tansy", "Tulip", "Rose", "Liea", "Marigold", "Lotus", "Lily", "Iris" };
        int sele;
        public void SetGirlButton(int i)
        {
            if (i == 1)
            {
                setgirlPanel.SetActive(false);
            }
            if (i == 2)
            {
                // The balance left after the fee must still cover the entry fee: amount 50 with
                // EntryFee 40 gives 40 >= 40 and ends at 40, while amount 45 gives 35 and shows
                // errorPanel.
                if (DataManager.Instance.amount - 10 >= GameManage.Instance.EntryFee() && DataManager.Instance.amount > 1)
                {

                    setgirlPanel.SetActive(false);
                    FindObjectOfType<TableScreenManager>().girlShopCanvas.SetActive(false);
                    mainpanel.SetActive(false);
                    buttonImage.sprite = dealerGirls[sele];
                    print(sele);
                    DataManager.Instance.amount -= 10;
                    GameManage.Instance.AllUsers[0].GetComponent<PlayerDataList>().AmountTxt.text = DataManager.Instance.amount + "";
                    JSONObject request = new JSONObject();
                    request.AddField("userId", DataManager.Instance.userId);
                    request.AddField("amount", 10);
                    request.AddField("ladies", girlnames[sele]);
                    TestSocketIO.Instance.SendData("ladies", request, "");
                }
                else
                {

                    setgirlPanel.SetActive(false);
                    FindObjectOfType<TableScreenManager>().girlShopCanvas.SetActive(false);
                    mainpanel.SetActive(false);
                    errorPanel.SetActive(true);
                }
            }
        }
        public void ChangeDealerOnClick(int i)
        {
            sele = i;
            setgirlPanel.SetActive(true);
            setWinGirl.sprite = dealerGirls[sele];
        }
    }
}
