using UnityEngine;

namespace tp
{
    /// <summary>
    /// Sits on a seat's card anchor (PlayerDataList.toTarget); cnt counts the cards dealt to it in
    /// the current deal and GameManage.ResetData sets it back to 0.
    /// </summary>
    public class CardShuffelTrigger : MonoBehaviour
    {
        public int cnt;
    }
}
