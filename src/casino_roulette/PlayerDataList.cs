/*
 * Plain data for one seated player: seat and avatar numbers, ids, room, name with its label, and
 * profile image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace casino_roulette
{
    public class PlayerDataList : MonoBehaviour
    {
        public int playerPositionNo,no, avtarId;
        public string playerName,userId,roomId;
        public Text playerNameText;
        public Image profileImg;
    }
}
