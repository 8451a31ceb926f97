/*
 * Holds one seated player's identity, seat, score and in-game flag, together with the UI objects
 * for that seat and the card objects with their card numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace tp
{
public class PlayerDataList : MonoBehaviour
{
    public GameObject chat_;
    public Text chat_txt;
    public string avtarId;
    public string playerName;
    public string userId;
    public string roomId;
    public int no;
    public int seatNo;
    public long score;
    public bool isInGame;
    public Text playerNameText;
    public Image profileImg;
    public Image Giftimg;
    public GameObject DImg;
    public Text seeblindtxt;
    public GameObject animationImg;
    public GameObject toTarget;
    public GameObject pack;
    public GameObject[] myCards;
    public GameObject[] myExtraCards;
    public GameObject[] my2PattiCards;
    /// <summary>
    /// These number lists are kept alongside the GameObject card arrays above.
    /// </summary>
    public List<int> myCard2PattiNo;
    public List<int> myCardNo;
    public List<int> myExtraCardNo;
    public List<int> myExtra2PattiNo;
    public GameObject frame;
    public Text AmountTxt;
}
}
