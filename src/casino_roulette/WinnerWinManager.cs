using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace casino_roulette

{
    public class WinnerWinManager : MonoBehaviour
    {
        public GameObject LossPrefab;

        public List<GameObject> LossGOBJ = new List<GameObject>();
        public List<GameObject> WinGOBJ = new List<GameObject>();
        public const int forsingleno = 36;

        public const int fortwojoin = 18;
        public const int forfourjoin = 9; 
        public const int forthreejoin = 12;
        public const int forsixjoin = 6;

        public const int forlowprofit_1to18 = 2;
        public const int for1st12_2to1 = 3;
        public void WinCheck() //winner checked
        {
            int casinono = PlayerPrefs.GetInt("casinoNo", 0);
            int count = MakeBet.instance.Addedlist.Count;
            Debug.Log(" win no checkk = " + casinono);
            int totalWinAmount = 0;

            int totallosscount;

            #region 00
            if (casinono == 37)
            {
                for (int i = 0; i < count; i++)  // all betsssssssss
                {
                    GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                    int bettedAmount = MakeBet.instance.amountlist[i];
                    string parentName = addedListObj.transform.parent.name;  // current btn wing name

                    if (parentName == "00")
                    {
                        int inWinAmount = bettedAmount * forsingleno;
                        totalWinAmount = totalWinAmount + inWinAmount;
                        WinGOBJ.Add(addedListObj);
                    }

                    else if (parentName== "00_2" ||                            //inside Main bet's Type v
                                     parentName == "00_3" ||
                                     parentName == "0_00"
                                    )
                    {
                        int inWinAmount = bettedAmount * fortwojoin;
                        totalWinAmount = totalWinAmount + inWinAmount;
                        WinGOBJ.Add(addedListObj);
                    }

                    else if (parentName == "00_2_3" ||                      //inside Main bet's Type v
                                        parentName == "00_2_0"
                                        )
                    {
                        int inWinAmount = bettedAmount * forthreejoin;
                        totalWinAmount = totalWinAmount + inWinAmount;
                        WinGOBJ.Add(addedListObj);
                    }
                    else
                    {
                        LossGOBJ.Add(addedListObj);
                    }
                }
            }
            #endregion
            else
            {
                switch (casinono)
                {
                    case 0:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "0")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName== "0_2" ||                            //inside Main bet's Type v
                                                 parentName == "0_00" ||
                                                 parentName == "1_0"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "0_2_1" || parentName == "00_2_0"              //inside Main bet's Type v
                                                    )
                                {

                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 1:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "1" )
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName== "1_0" ||                            //inside Main bet's Type v
                                                 parentName == "1_2" ||
                                                 parentName == "1_4"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "0_2_1" ||                      //inside Main bet's Type v
                                                    parentName == "1to3"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6" )
                                {
                                    int inWinAmount = (bettedAmount * forsixjoin);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2_5_1_4" )
                                {
                                    int inWinAmount = (bettedAmount * forfourjoin);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||  //inside Main bet's Type v
                                                    parentName == "Red" ||
                                                    parentName == "ODD"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 2:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "2")
                                {
                                    Debug.Log("winner = " + forsingleno);
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "2_5" ||                            //inside Main bet's Type v
                                                 parentName == "1_2" ||
                                                 parentName == "2_3" ||
                                                 parentName == "0_2" ||
                                                 parentName == "00_2"
                                                )
                                {
                                    int inWinAmount = (bettedAmount * fortwojoin);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "0_2_1" ||                      //inside Main bet's Type v
                                                    parentName == "1to3" ||
                                                    parentName == "00_2_3" ||
                                                    parentName == "00_2_0"
                                                    )
                                {
                                    int inWinAmount = (bettedAmount * forthreejoin);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6")
                                {
                                    int inWinAmount = (bettedAmount * forsixjoin);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2_5_1_4" ||
                                                    parentName == "3_6_2_5"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Black" ||
                                                    parentName == "Even"
                                                    )
                                {
                                    Debug.Log("winner = " + 2);
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 3:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "3" )
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "3_6" ||                            //inside Main bet's Type v
                                                 parentName == "00_3" ||
                                                 parentName == "2_3"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "1to3" ||                      //inside Main bet's Type v
                                                    parentName == "00_2_3"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6")
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3_6_2_5")
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Red" ||
                                                    parentName == "ODD"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 4:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "4")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "1_4" ||                            //inside Main bet's Type v
                                                 parentName == "4_7" ||
                                                 parentName == "4_5"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4to6"                      //inside Main bet's Type v
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2_5_1_4" ||
                                                    parentName == "5_8_4_7"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Black" ||
                                                    parentName == "Even"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 5:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "5")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "2_5" ||                            //inside Main bet's Type v
                                                 parentName == "5_8" ||
                                                 parentName == "4_5" ||
                                                 parentName == "5_6"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4to6" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3_6_2_5" ||
                                                    parentName == "5_8_4_7" ||
                                                    parentName == "6_9_5_8" ||
                                                    parentName == "2_5_1_4"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Red" ||
                                                    parentName == "ODD"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 6:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "6")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "3_6" ||                            //inside Main bet's Type v
                                                 parentName == "6_9" ||
                                                 parentName == "5_6"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4to6" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3_6_2_5" ||
                                                    parentName == "6_9_5_8"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Black" ||
                                                    parentName == "Even"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 7:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "7")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4_7" ||                            //inside Main bet's Type v
                                                 parentName == "7_10" ||
                                                 parentName == "7_8"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7to9" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "5_8_4_7" ||
                                                    parentName == "8_11_7_10"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 8:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "8")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "8_11" ||                            //inside Main bet's Type v
                                                 parentName == "5_8" ||
                                                 parentName == "7_8" ||
                                                 parentName == "8_9"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7to9" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "5_8_4_7" ||
                                                    parentName == "8_11_7_10" ||
                                                    parentName == "6_9_5_8" ||
                                                    parentName == "9_12_8_11"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 9:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "9")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "6_9" ||                            //inside Main bet's Type v
                                                 parentName == "9_12" ||
                                                 parentName == "8_9"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7to9" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "6_9_5_8" ||
                                                    parentName == "9_12_8_11"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 10:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "10")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7_10" ||                            //inside Main bet's Type v
                                                 parentName == "10_13" ||
                                                 parentName == "10_11"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10to12" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "8_11_7_10" ||
                                                    parentName == "11_14_10_13"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 11:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "11")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "8_11" ||                            //inside Main bet's Type v
                                                 parentName == "11_14" ||
                                                 parentName == "10_11" ||
                                                 parentName == "11_12"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10to12" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "12_15_11_14" ||
                                                    parentName == "9_12_8_11" ||
                                                    parentName == "8_11_7_10" ||
                                                    parentName == "11_14_10_13"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 12:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "12")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "9_12" ||                            //inside Main bet's Type v
                                                 parentName == "12_15" ||
                                                 parentName == "11_12"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10to12" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "9_12_8_11" ||
                                                    parentName == "12_15_11_14"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 13:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "13")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10_13" ||                            //inside Main bet's Type v
                                                 parentName == "13_16" ||
                                                 parentName == "13_14"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13to15" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "14_17_13_16" ||
                                                    parentName == "11_14_10_13"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 14:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "14")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "11_14" ||                            //inside Main bet's Type v
                                                 parentName == "14_17" ||
                                                 parentName == "13_14" ||
                                                 parentName == "14_15"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13to15" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "15_18_14_17" ||
                                                    parentName == "12_15_11_14" ||
                                                    parentName == "11_14_10_13" ||
                                                    parentName == "14_17_13_16"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 15:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "15")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "12_15" ||                            //inside Main bet's Type v
                                                 parentName == "15_18" ||
                                                 parentName == "14_15"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13to15" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "12_15_11_14" ||
                                                    parentName == "15_18_14_17"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 16:
                        {
                            Debug.Log("case 16 calling");
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                Debug.Log("case 16 calling" + parentName);
                                if (DataManager.Instance.GameType ==DataManager.game_type.One_12 && parentName == "2")
                                {
                                    int inWinAmount = bettedAmount * 11;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "16")
                                {
                                    Debug.Log("case 16 calling parent true");
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13_16" ||                            //inside Main bet's Type v
                                                 parentName == "16_19" ||
                                                 parentName == "16_17"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16to18" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "17_20_16_19" ||
                                                    parentName == "14_17_13_16"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 17:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "17")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "14_17" ||                            //inside Main bet's Type v
                                                 parentName == "17_20" ||
                                                 parentName == "17_18" ||
                                                 parentName == "16_17"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16to18" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "18_21_17_20" ||
                                                    parentName == "15_18_14_17" ||
                                                    parentName == "14_17_13_16" ||
                                                    parentName == "17_20_16_19"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 18:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "18")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "15_18" ||                            //inside Main bet's Type v
                                                 parentName == "18_21" ||
                                                 parentName == "17_18"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16to18" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "15_18_14_17" ||
                                                    parentName == "18_21_17_20"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 19:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "19")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16_19" ||                            //inside Main bet's Type v
                                                 parentName == "19_22" ||
                                                 parentName == "19_20"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19to21" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "20_23_19_22" ||
                                                    parentName == "17_20_16_19"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 20:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "20")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "17_20" ||                            //inside Main bet's Type v
                                                 parentName == "20_23" ||
                                                 parentName == "19_20" ||
                                                 parentName == "20_21"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19to21" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "17_20_16_19" ||
                                                    parentName == "20_23_19_22" ||
                                                    parentName == "21_24_20_23" ||
                                                    parentName == "18_21_17_20"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 21:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "21")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "18_21" ||                            //inside Main bet's Type v
                                                 parentName == "21_24" ||
                                                 parentName == "20_21"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19to21" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "18_21_17_20" ||
                                                    parentName == "21_24_20_23"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 22:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "22")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19_22" ||                            //inside Main bet's Type v
                                                 parentName == "22_25" ||
                                                 parentName == "22_23"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22to24" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "20_23_19_22" ||
                                                    parentName == "23_26_22_25"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 23:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "23")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "20_23" ||                            //inside Main bet's Type v
                                                 parentName == "23_26" ||
                                                 parentName == "23_24" ||
                                                 parentName == "22_23"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22to24" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "20_23_19_22" ||
                                                    parentName == "23_26_22_25" ||
                                                    parentName == "21_24_20_23" ||
                                                    parentName == "24_27_23_26"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 24:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "24")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "21_24" ||                            //inside Main bet's Type v
                                                 parentName == "24_27" ||
                                                 parentName == "23_24"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22to24" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "21_24_20_23" ||
                                                    parentName == "24_27_23_26"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 25:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "25")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22_25" ||                            //inside Main bet's Type v
                                                 parentName == "25_28" ||
                                                 parentName == "25_26"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25to27" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "26_29_25_28" ||
                                                    parentName == "23_26_22_25"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 26:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "26")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "23_26" ||                            //inside Main bet's Type v
                                                 parentName == "26_29" ||
                                                 parentName == "25_26" ||
                                                 parentName == "26_27"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25to27" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "26_29_25_28" ||
                                                    parentName == "27_30_26_29" ||
                                                    parentName == "23_26_22_25" ||
                                                    parentName == "24_27_23_26"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 27:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "27")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "24_27" ||                            //inside Main bet's Type v
                                                 parentName == "27_30" ||
                                                 parentName == "26_27"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25to27" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "24_27_23_26" ||
                                                    parentName == "27_30_26_29"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 28:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "28")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25_28" ||                            //inside Main bet's Type v
                                                 parentName == "28_31" ||
                                                 parentName == "28_29"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28to30" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "26_29_25_28" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 29:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "29")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "26_29" ||                            //inside Main bet's Type v
                                                 parentName == "29_32" ||
                                                 parentName == "28_29" ||
                                                 parentName == "29_30"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28to30" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "30_33_29_32" ||
                                                    parentName == "27_30_26_29" ||
                                                    parentName == "26_29_25_28" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 30:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "30")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "29_30" ||                            //inside Main bet's Type v
                                                 parentName == "27_30" ||
                                                 parentName == "30_33"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28to30" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "27_30_26_29" ||
                                                    parentName == "30_33_29_32"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 31:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "31")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28_31" ||                            //inside Main bet's Type v
                                                 parentName == "31_34" ||
                                                 parentName == "31_32"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31to33" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 32:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "32")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31_32" ||                            //inside Main bet's Type v
                                                 parentName == "32_33" ||
                                                 parentName == "29_32" ||
                                                 parentName == "32_35"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31to33" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" ||
                                                    parentName == "33_36_32_35" ||
                                                    parentName == "30_33_29_32" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 33:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "33")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "30_33" ||                            //inside Main bet's Type v
                                                 parentName == "33_36" ||
                                                 parentName == "32_33"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31to33" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "30_33_29_32" ||
                                                    parentName == "33_36_32_35"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 34:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "34")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31_34" ||                            //inside Main bet's Type v
                                                 parentName == "34_35"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "34to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 35:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "35")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "32_35" ||                            //inside Main bet's Type v
                                                 parentName == "34_35" ||
                                                 parentName == "35_36"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "34to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" ||
                                                    parentName == "33_36_32_35"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "ODD" ||
                                                    parentName == "Black"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 36:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "36")
                                {
                                    int inWinAmount = bettedAmount * forsingleno;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "33_36" ||                            //inside Main bet's Type v
                                                 parentName == "35_36"
                                                )
                                {
                                    int inWinAmount = bettedAmount * fortwojoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "34to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forthreejoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * forsixjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "33_36_32_35" )
                                {
                                    int inWinAmount = bettedAmount * forfourjoin;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                    parentName == "Even" ||
                                                    parentName == "Red"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * forlowprofit_1to18;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * for1st12_2to1;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;


                }
            }

            totallosscount = PlayerPrefs.GetInt("totalbetamount") - totalWinAmount;


            if (totallosscount > 0)
            {
                GameObject loss = Instantiate(LossPrefab, TableScreenManager.instance.losscoinGenrateTarget.transform);
                loss.transform.Find("Text").GetComponent<Text>().text = "-" + totallosscount;
                loss.transform.DOMove(TableScreenManager.instance.CoinLoseMoveTarget.transform.position, 1);
                Destroy(loss, 2);
            }


            if (totalWinAmount > PlayerPrefs.GetInt("totalbetamount"))
            {
                int winamt = totalWinAmount - PlayerPrefs.GetInt("totalbetamount");

                GameObject loss = Instantiate(LossPrefab, TableScreenManager.instance.losscoinGenrateTarget.transform);
                loss.GetComponentInChildren<Image>().color = Color.green;
                loss.transform.Find("Text").GetComponent<Text>().text = "+" + winamt + "";
                loss.transform.DOMove(TableScreenManager.instance.WinCoinTarget.transform.position, 1);
                Destroy(loss, 2);

            }

            if (PlayerPrefs.GetInt("game_mode") == 1)
            {
                PlayerPrefs.SetInt("silvercoin", PlayerPrefs.GetInt("silvercoin") + totalWinAmount);
            }

            TableScreenManager.instance.CoinWindows[0].transform.Find("Text").GetComponent<Text>().text = PlayerPrefs.GetInt("silvercoin", 5000).ToString();

            WinGOBJ.Clear();
            LossGOBJ.Clear();

            MakeBet.instance.Addedlist.Clear();
            MakeBet.instance.amountlist.Clear();
            for (int i = 0; i < MakeBet.instance.coinInOther.Count; i++)
            {
                Destroy(MakeBet.instance.coinInOther[i]);
            }
            MakeBet.instance.coinInOther.Clear();


            if (PlayerPrefs.GetInt("game_mode") == 2)
            {
                DataManager.Instance.amount = DataManager.Instance.amount + totalWinAmount;
                MakeBet.instance.coinTxt.text = DataManager.Instance.amount.ToString();

                JSONObject json = new JSONObject();

                json.AddField("winAmount", totalWinAmount);
                Debug.Log("room Id Winner = " + DataManager.Instance.roomId);
                json.AddField("userId", DataManager.Instance.userId);
                json.AddField("roomId", DataManager.Instance.roomId);
                TestSocketIO.instance.SendData("winAmount", json);
            }

            totallosscount = 0;
            totalWinAmount = 0;

            PlayerPrefs.SetInt("totalbetamount", 0);
            TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
        }

        public void winnumber_12()
        {
            int single_pay = 11;
            int double_pay = 5;
            int three_join_pay = 3;

            int casinono = PlayerPrefs.GetInt("casinoNo", 0);
            int count = MakeBet.instance.Addedlist.Count;
            Debug.Log(" win no checkk = " + casinono);
            int totalWinAmount = 0;

            int totallosscount;

            #region 00
            if (casinono == 37)
            {
                for (int i = 0; i < count; i++)  // all betsssssssss
                {
                    GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                    int bettedAmount = MakeBet.instance.amountlist[i];
                    string parentName = addedListObj.transform.parent.name;  // current btn wing name

                    if (parentName == "00")
                    {
                        int inWinAmount = bettedAmount * single_pay;
                        totalWinAmount = totalWinAmount + inWinAmount;
                        WinGOBJ.Add(addedListObj);
                    }

                    else if (parentName == "00_2" ||                            //inside Main bet's Type v
                                        parentName == "00_3" ||
                                        parentName == "0_00"
                        )
                    {
                        int inWinAmount = bettedAmount * double_pay;
                        totalWinAmount = totalWinAmount + inWinAmount;
                        WinGOBJ.Add(addedListObj);
                    }

                    else if (parentName == "00_2_3" ||                      //inside Main bet's Type v
                             parentName == "00_2_0"
                       )
                    {
                        int inWinAmount = bettedAmount * three_join_pay;
                        totalWinAmount = totalWinAmount + inWinAmount;
                        WinGOBJ.Add(addedListObj);
                    }
                    else
                    {
                        LossGOBJ.Add(addedListObj);
                    }
                }
            }
            #endregion
            else
            {
                switch (casinono)
                {
                    case 0:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "0")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "0_2" ||                            //inside Main bet's Type v
                                                 parentName == "0_00" ||
                                                 parentName == "1_0"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "0_2_1" || parentName == "00_2_0"              //inside Main bet's Type v
                                         )
                                {

                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 1:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "1")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "1_0" ||                            //inside Main bet's Type v
                                     parentName == "1_2" ||
                                    parentName == "1_4"
                                    )

                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "0_2_1" ||                      //inside Main bet's Type v
                                         parentName == "1to3"
                                         )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6")
                                {
                                    int inWinAmount = (bettedAmount * 6);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2_5_1_4")
                                {
                                    int inWinAmount = (bettedAmount * 9);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1 to 6" ||  //inside Main bet's Type v
                                         parentName == "Red" ||
                                         parentName == "ODD"
                                         )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                         parentName == "2to1Down"
                                         )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 2:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "2")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "2_5" ||                            //inside Main bet's Type v
                                                 parentName == "1_2" ||
                                                 parentName == "2_3" ||
                                                 parentName == "0_2" ||
                                                 parentName == "00_2"
                                                 )

                                {
                                    int inWinAmount = (bettedAmount * double_pay);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "0_2_1" ||                      //inside Main bet's Type v
                                         parentName == "1to3" ||
                                         parentName == "00_2_3" ||
                                         parentName == "00_2_0"
                                         )
                                {
                                    int inWinAmount = (bettedAmount * three_join_pay);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6")
                                {
                                    int inWinAmount = (bettedAmount * 6);
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2_5_1_4" ||
                                         parentName == "3_6_2_5"
                                         )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1 to 6" ||        //inside Main bet's Type v
                                         parentName == "Black" ||
                                         parentName == "Even"
                                         )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                         parentName == "2to1Middle"
                                         )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 3:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "3")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "3_6" ||                            //inside Main bet's Type v
                                                 parentName == "00_3" ||
                                                 parentName == "2_3"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "1to3" ||                      //inside Main bet's Type v
                                                 parentName == "00_2_3"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6")
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3_6_2_5")
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1 to 6" ||        //inside Main bet's Type v
                                                 parentName == "Red" ||
                                                 parentName == "ODD"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 4:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "4")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "1_4" ||                            //inside Main bet's Type v
                                                 parentName == "4_7" ||
                                                 parentName == "4_5"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4to6"                      //inside Main bet's Type v
                                                 )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2_5_1_4" ||
                                                    parentName == "5_8_4_7"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1 to 6" ||        //inside Main bet's Type v
                                                 parentName == "Black" ||
                                                 parentName == "Even" ||
                                                 parentName == "4 to 9"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 5:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "5")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "2_5" ||                            //inside Main bet's Type v
                                                 parentName == "5_8" ||
                                                 parentName == "4_5" ||
                                                 parentName == "5_6"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4to6" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3_6_2_5" ||
                                                    parentName == "5_8_4_7" ||
                                                    parentName == "6_9_5_8" ||
                                                    parentName == "2_5_1_4"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1 to 6" ||        //inside Main bet's Type v
                                                 parentName == "Red" ||
                                                 parentName == "ODD" ||
                                                 parentName == "4 to 9"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 6:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "6")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "3_6" ||                            //inside Main bet's Type v
                                                 parentName == "6_9" ||
                                                 parentName == "5_6"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4to6" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to6" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3_6_2_5" ||
                                                    parentName == "6_9_5_8"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1 to 6" ||        //inside Main bet's Type v
                                                 parentName == "Black" ||
                                                 parentName == "Even" ||
                                                 parentName == "4 to 9"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 7:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "7")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "4_7" ||                            //inside Main bet's Type v
                                                 parentName == "7_10" ||
                                                 parentName == "7_8"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7to9" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "5_8_4_7" ||
                                                    parentName == "8_11_7_10"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "4 to 9" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 8:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "8")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "8_11" ||                            //inside Main bet's Type v
                                                 parentName == "5_8" ||
                                                 parentName == "7_8" ||
                                                 parentName == "8_9"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7to9" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "5_8_4_7" ||
                                                    parentName == "8_11_7_10" ||
                                                    parentName == "6_9_5_8" ||
                                                    parentName == "9_12_8_11"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black" ||
                                                 parentName == "4 to 9"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 9:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "9")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "6_9" ||                            //inside Main bet's Type v
                                                 parentName == "9_12" ||
                                                 parentName == "8_9"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7to9" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "4to9"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "6_9_5_8" ||
                                                    parentName == "9_12_8_11"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red" ||
                                                 parentName == "4 to 9" ||
                                                 parentName == "9 to 12"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 10:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "10")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "7_10" ||                            //inside Main bet's Type v
                                                 parentName == "10_13" ||
                                                 parentName == "10_11"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10to12" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "8_11_7_10" ||
                                                    parentName == "11_14_10_13"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black" ||
                                                 parentName == "9 to 12"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 11:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "11")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "8_11" ||                            //inside Main bet's Type v
                                                 parentName == "11_14" ||
                                                 parentName == "10_11" ||
                                                 parentName == "11_12"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10to12" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "12_15_11_14" ||
                                                    parentName == "9_12_8_11" ||
                                                    parentName == "8_11_7_10" ||
                                                    parentName == "11_14_10_13"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red" ||
                                                 parentName == "9 to 12"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 12:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "12")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "9_12" ||                            //inside Main bet's Type v
                                                 parentName == "12_15" ||
                                                 parentName == "11_12"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10to12" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "7to12" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "9_12_8_11" ||
                                                    parentName == "12_15_11_14"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black" ||
                                                 parentName == "9 to 12"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1st12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 13:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "13")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "10_13" ||                            //inside Main bet's Type v
                                                 parentName == "13_16" ||
                                                 parentName == "13_14"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13to15" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "14_17_13_16" ||
                                                    parentName == "11_14_10_13"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 14:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "14")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "11_14" ||                            //inside Main bet's Type v
                                                 parentName == "14_17" ||
                                                 parentName == "13_14" ||
                                                 parentName == "14_15"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13to15" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "15_18_14_17" ||
                                                    parentName == "12_15_11_14" ||
                                                    parentName == "11_14_10_13" ||
                                                    parentName == "14_17_13_16"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 15:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "15")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "12_15" ||                            //inside Main bet's Type v
                                                 parentName == "15_18" ||
                                                 parentName == "14_15"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13to15" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "10to15"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "12_15_11_14" ||
                                                    parentName == "15_18_14_17"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 16:
                        {
                            Debug.Log("case 16 calling");
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                Debug.Log("case 16 calling" + parentName);
                                if (DataManager.Instance.GameType == DataManager.game_type.One_12 && parentName == "2")
                                {
                                    int inWinAmount = bettedAmount * 11;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16")
                                {
                                    Debug.Log("case 16 calling parent true");
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "13_16" ||                            //inside Main bet's Type v
                                                 parentName == "16_19" ||
                                                 parentName == "16_17"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16to18" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "17_20_16_19" ||
                                                    parentName == "14_17_13_16"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 17:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "17")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "14_17" ||                            //inside Main bet's Type v
                                                 parentName == "17_20" ||
                                                 parentName == "17_18" ||
                                                 parentName == "16_17"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16to18" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "18_21_17_20" ||
                                                    parentName == "15_18_14_17" ||
                                                    parentName == "14_17_13_16" ||
                                                    parentName == "17_20_16_19"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 18:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "18")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "15_18" ||                            //inside Main bet's Type v
                                                 parentName == "18_21" ||
                                                 parentName == "17_18"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16to18" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "13to18" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "15_18_14_17" ||
                                                    parentName == "18_21_17_20"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "1to18" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 19:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "19")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "16_19" ||                            //inside Main bet's Type v
                                                 parentName == "19_22" ||
                                                 parentName == "19_20"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19to21" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "20_23_19_22" ||
                                                    parentName == "17_20_16_19"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 20:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "20")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "17_20" ||                            //inside Main bet's Type v
                                                 parentName == "20_23" ||
                                                 parentName == "19_20" ||
                                                 parentName == "20_21"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19to21" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "17_20_16_19" ||
                                                    parentName == "20_23_19_22" ||
                                                    parentName == "21_24_20_23" ||
                                                    parentName == "18_21_17_20"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 21:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "21")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "18_21" ||                            //inside Main bet's Type v
                                                 parentName == "21_24" ||
                                                 parentName == "20_21"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19to21" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "16to21"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "18_21_17_20" ||
                                                    parentName == "21_24_20_23"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 22:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "22")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "19_22" ||                            //inside Main bet's Type v
                                                 parentName == "22_25" ||
                                                 parentName == "22_23"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22to24" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "20_23_19_22" ||
                                                    parentName == "23_26_22_25"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 23:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "23")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "20_23" ||                            //inside Main bet's Type v
                                                 parentName == "23_26" ||
                                                 parentName == "23_24" ||
                                                 parentName == "22_23"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22to24" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "20_23_19_22" ||
                                                    parentName == "23_26_22_25" ||
                                                    parentName == "21_24_20_23" ||
                                                    parentName == "24_27_23_26"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 24:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "24")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "21_24" ||                            //inside Main bet's Type v
                                                 parentName == "24_27" ||
                                                 parentName == "23_24"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22to24" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to24" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "21_24_20_23" ||
                                                    parentName == "24_27_23_26"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "2nd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 25:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "25")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "22_25" ||                            //inside Main bet's Type v
                                                 parentName == "25_28" ||
                                                 parentName == "25_26"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25to27" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "26_29_25_28" ||
                                                    parentName == "23_26_22_25"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 26:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "26")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "23_26" ||                            //inside Main bet's Type v
                                                 parentName == "26_29" ||
                                                 parentName == "25_26" ||
                                                 parentName == "26_27"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25to27" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "26_29_25_28" ||
                                                    parentName == "27_30_26_29" ||
                                                    parentName == "23_26_22_25" ||
                                                    parentName == "24_27_23_26"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 27:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "27")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "24_27" ||                            //inside Main bet's Type v
                                                 parentName == "27_30" ||
                                                 parentName == "26_27"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25to27" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "22to27"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "24_27_23_26" ||
                                                    parentName == "27_30_26_29"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 28:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "28")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "25_28" ||                            //inside Main bet's Type v
                                                 parentName == "28_31" ||
                                                 parentName == "28_29"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28to30" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "26_29_25_28" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 29:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "29")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "26_29" ||                            //inside Main bet's Type v
                                                 parentName == "29_32" ||
                                                 parentName == "28_29" ||
                                                 parentName == "29_30"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28to30" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "30_33_29_32" ||
                                                    parentName == "27_30_26_29" ||
                                                    parentName == "26_29_25_28" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 30:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "30")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "29_30" ||                            //inside Main bet's Type v
                                                 parentName == "27_30" ||
                                                 parentName == "30_33"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28to30" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "25to30" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "27_30_26_29" ||
                                                    parentName == "30_33_29_32"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 31:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "31")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "28_31" ||                            //inside Main bet's Type v
                                                 parentName == "31_34" ||
                                                 parentName == "31_32"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31to33" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 32:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "32")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31_32" ||                            //inside Main bet's Type v
                                                 parentName == "32_33" ||
                                                 parentName == "29_32" ||
                                                 parentName == "32_35"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31to33" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" ||
                                                    parentName == "33_36_32_35" ||
                                                    parentName == "30_33_29_32" ||
                                                    parentName == "29_32_28_31"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 33:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "33")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "30_33" ||                            //inside Main bet's Type v
                                                 parentName == "33_36" ||
                                                 parentName == "32_33"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31to33" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" ||
                                                    parentName == "28to33"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "30_33_29_32" ||
                                                    parentName == "33_36_32_35"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 34:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "34")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "31_34" ||                            //inside Main bet's Type v
                                                 parentName == "34_35"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "34to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Down"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 35:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "35")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "32_35" ||                            //inside Main bet's Type v
                                                 parentName == "34_35" ||
                                                 parentName == "35_36"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "34to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "32_35_31_34" ||
                                                    parentName == "33_36_32_35"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "ODD" ||
                                                 parentName == "Black"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Middle"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;

                    case 36:
                        {
                            for (int i = 0; i < count; i++)  // all betsssssssss
                            {
                                GameObject addedListObj = MakeBet.instance.Addedlist[i]; // current chip
                                int bettedAmount = MakeBet.instance.amountlist[i];
                                string parentName = addedListObj.transform.parent.name;  // current btn wing name

                                if (parentName == "36")
                                {
                                    int inWinAmount = bettedAmount * single_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "33_36" ||                            //inside Main bet's Type v
                                                 parentName == "35_36"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * double_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }

                                else if (parentName == "34to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "31to36" )                      //inside Main bet's Type v
                                {
                                    int inWinAmount = bettedAmount * 6;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "33_36_32_35" )
                                {
                                    int inWinAmount = bettedAmount * 9;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "19to36" ||        //inside Main bet's Type v
                                                 parentName == "Even" ||
                                                 parentName == "Red"
                                                 )
                                {
                                    int inWinAmount = bettedAmount * 2;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else if (parentName == "3rd12" ||
                                                    parentName == "2to1Up"
                                                    )
                                {
                                    int inWinAmount = bettedAmount * three_join_pay;
                                    totalWinAmount = totalWinAmount + inWinAmount;
                                    WinGOBJ.Add(addedListObj);
                                }
                                else
                                {
                                    LossGOBJ.Add(addedListObj);
                                }
                            }
                        }
                        break;


                }
            }

            totallosscount = PlayerPrefs.GetInt("totalbetamount") - totalWinAmount;


            if (totallosscount > 0)
            {
                GameObject loss = Instantiate(LossPrefab, TableScreenManager.instance.losscoinGenrateTarget.transform);
                loss.transform.Find("Text").GetComponent<Text>().text = "-" + totallosscount + "₹";
                loss.transform.DOMove(TableScreenManager.instance.CoinLoseMoveTarget.transform.position, 1);
                Destroy(loss, 2);
            }


            if (totalWinAmount > PlayerPrefs.GetInt("totalbetamount"))
            {
                int winamt = totalWinAmount - PlayerPrefs.GetInt("totalbetamount");

                GameObject loss = Instantiate(LossPrefab, TableScreenManager.instance.losscoinGenrateTarget.transform);
                loss.GetComponentInChildren<Image>().color = Color.green;
                loss.transform.Find("Text").GetComponent<Text>().text = "+" + winamt + "";
                loss.transform.DOMove(TableScreenManager.instance.WinCoinTarget.transform.position, 1);
                Destroy(loss, 2);

            }

            if (PlayerPrefs.GetInt("game_mode") == 1)
            {
                PlayerPrefs.SetInt("silvercoin", PlayerPrefs.GetInt("silvercoin") + totalWinAmount);
            }

            TableScreenManager.instance.CoinWindows[0].transform.Find("Text").GetComponent<Text>().text = PlayerPrefs.GetInt("silvercoin", 5000).ToString();

            WinGOBJ.Clear();
            LossGOBJ.Clear();

            MakeBet.instance.Addedlist.Clear();
            MakeBet.instance.amountlist.Clear();
            for (int i = 0; i < MakeBet.instance.coinInOther.Count; i++)
            {
                Destroy(MakeBet.instance.coinInOther[i]);
            }
            MakeBet.instance.coinInOther.Clear();


            if (PlayerPrefs.GetInt("game_mode") == 2)
            {
                DataManager.Instance.amount = DataManager.Instance.amount + totalWinAmount;
                MakeBet.instance.coinTxt.text = DataManager.Instance.amount.ToString();

                JSONObject json = new JSONObject();

                json.AddField("winAmount", totalWinAmount);
                Debug.Log("room Id Winner = " + DataManager.Instance.roomId);
                json.AddField("userId", DataManager.Instance.userId);
                json.AddField("roomId", DataManager.Instance.roomId);
                TestSocketIO.instance.SendData("winAmount", json);
            }

            totallosscount = 0;
            totalWinAmount = 0;

            PlayerPrefs.SetInt("totalbetamount", 0);
            TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
        }


        public void ExitWinnerWin()
        {
            SceneManager.LoadSceneAsync(1);
        }
    }
}
