/*
 * Settles one round of chip bets against a drawn number stored in PlayerPrefs under "casinoNo".
 * WinCheck walks MakeBet.instance's parallel Addedlist and amountlist. It matches each chip's
 * parent name against the names that win for that number, adds amount times the matching
 * multiplier field, and puts each chip into WinGOBJ or LossGOBJ. It then adds the winning stakes
 * back, compares the gross gain with the stored "totalbetamount", creates a minus or plus label
 * from LossPrefab, and tweens labels and chips toward TableScreenManager.instance targets. Finally
 * it may credit "silvercoin", refreshes the coin text, empties the bet lists, destroys MakeBet's
 * coinInOther objects and resets "totalbetamount" to 0. ExitWinnerWin only starts loading build
 * scene 1.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The multiplier fields and the two sorting lists live on the instance between calls. WinCheck
/// needs MakeBet.instance and TableScreenManager.instance to be set, because it reads and clears
/// MakeBet's lists and writes TableScreenManager's UI text whenever it runs to the end.
/// </summary>
public class WinnerWinManager : MonoBehaviour
{
    /// <summary>
    /// Both result labels are made from this prefab. The minus label keeps the prefab's look, and
    /// the plus label turns its first Image green. The prefab needs a direct child named "Text"
    /// holding a UI Text, because both labels look it up with transform.Find.
    /// </summary>
    public GameObject LossPrefab;
    /// <summary>
    /// Holds the chips whose parent name matched no winning branch for the drawn number. The list
    /// is public and serialized, so any entries set in the Inspector are present on the first call
    /// and are tweened with that round's losing chips. It is emptied at the end of WinCheck.
    /// </summary>
    public List<GameObject> LossGOBJ = new List<GameObject>();
    /// <summary>
    /// Holds the chips whose parent name matched a winning branch. Besides driving the win tween,
    /// it decides in the stake loop which entries get their amount added back, by reference
    /// equality through List.Contains.
    /// </summary>
    public List<GameObject> WinGOBJ = new List<GameObject>();

    /// <summary>
    /// Payout multipliers applied to a chip's amount. They are public serialized fields, so values
    /// saved on the component in the scene or prefab override these initializers. The stake is
    /// added back separately: a 10 chip on a single number adds 10 * 35 = 350 plus its 10 to the gain.
    /// </summary>
    public int forsingleno = 35;
    /// <summary>
    /// Paid for names made of two parts joined by one underscore, such as "1_2" or "0_00". With the
    /// initial value, a 10 chip adds 170 plus its 10 stake, 180 in all.
    /// </summary>
    public int fortwojoin = 17;
    /// <summary>
    /// Paid for the four-part names such as "2_5_1_4". A 10 chip adds 10 * 8 = 80 plus its 10
    /// stake, 90 in all.
    /// </summary>
    public int forfourjoin = 8;
    /// <summary>
    /// Paid for names such as "1to3", "4to6" or "34to36", and for the three-part names "0_2_1",
    /// "00_2_3" and "00_2_0". A 10 chip adds 110 plus 10, 120 in all.
    /// </summary>
    public int forthreejoin = 11;
    /// <summary>
    /// Paid for "1to6", "4to9" and names such as "7to12" or "31to36". A 10 chip adds 50 plus 10, 60
    /// in all.
    /// </summary>
    public int forsixjoin = 5;
    /// <summary>
    /// Shared by "1to18", "19to36", "Red", "Black", "ODD" and "Even". With the value 1, a 10 chip
    /// adds 10 plus its 10 stake, returning 20. With a value of 0, a matching chip would still get
    /// its stake back, because the stake loop adds it whatever the multiplier is.
    /// </summary>
    public int forlowprofit_1to18 = 1;
    /// <summary>
    /// Shared by "1st12", "2nd12", "3rd12", "2to1Down", "2to1Middle" and "2to1Up". A 10 chip adds
    /// 20 plus 10, 30 in all.
    /// </summary>
    public int for1st12_2to1 = 2;

    /// <summary>
    /// Settles the current bets in one pass and then resets them. The drawn number must already be
    /// stored under "casinoNo"; a missing key reads as 0 and is settled as the number 0. Nothing is
    /// returned. The results are the tweens, the labels, the "silvercoin" update and the emptied
    /// lists.
    /// </summary>
    public void WinCheck()
    {
        // This value chooses the branch below. The value 37 goes to its own if-block, 0 to 36 go
        // to the switch cases, and any other value goes to neither.
        int randomGeneratedWinno = PlayerPrefs.GetInt("casinoNo", 0);
        // The count is read once, so the loops below assume MakeBet's lists do not change before
        // cleanup. amountlist is indexed with the same i and holds the stake for Addedlist[i]. It
        // must have at least this many entries, or List's indexer throws
        // ArgumentOutOfRangeException.
        int totalAddedObject = MakeBet.instance.Addedlist.Count;
        Debug.Log(" win no checkk = " + randomGeneratedWinno);
        // Sum of multiplier times amount over the winning chips, plus their stakes. C# int arithmetic
        // is unchecked by default, so a total above int.MaxValue wraps to a negative value rather
        // than throwing.
        int totalGainAmnt = 0;
        // This stays unassigned until after the settling loops. C#'s definite assignment rules
        // allow that, because it is read only after it is assigned below.
        int totalpenaltyAmnt;
        // This branch is separate from the switch, which has no case 37. Its single-number cell is
        // named "00", and it tests only single, two-part and three-part names. Every other name,
        // including "Red", "ODD" or "1to18", goes to LossGOBJ. Example: 10 on "0_00" and 10 on
        // "Red" add 170 here and 180 after the stake loop, and the "Red" chip is lost.
        if (randomGeneratedWinno == 37)
        {
            // Every block repeats this loop shape. It fetches the chip and its stake by index,
            // reads the parent's name, and walks an if/else chain where the first match wins. Each
            // entry lands in exactly one of WinGOBJ or LossGOBJ, so no chip is paid under two
            // multipliers.
            for (int i = 0; i < totalAddedObject; i++)
            {
                GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                int amountofAddedObject = MakeBet.instance.amountlist[i];
                // The bet is identified only by the immediate parent's name. The comparison uses
                // C# string ==, which is ordinal and case sensitive. A chip nested one level
                // deeper, or a cell named "Odd" instead of "ODD", matches nothing and loses. A
                // chip with no parent makes transform.parent null, which throws
                // NullReferenceException and ends the method before cleanup.
                string currAddedObjParentName = currentAddedObject.transform.parent.name;
                if (currAddedObjParentName == "00")
                {
                    // netWorth holds only the winnings; the stake is added later from WinGOBJ.
                    // Example: 4 on "00" gives 4 * 35 = 140 here, and 144 after the stake loop.
                    int netWorth = amountofAddedObject * forsingleno;
                    totalGainAmnt = totalGainAmnt + netWorth;
                    WinGOBJ.Add(currentAddedObject);
                }
                else if (currAddedObjParentName == "00_2" || currAddedObjParentName == "00_3" || currAddedObjParentName == "0_00")
                {
                    // The name "0_00" is also listed in case 0, so a chip on it pays 17 times its
                    // amount whether 37 or 0 is drawn.
                    int netWorth = amountofAddedObject * fortwojoin;
                    totalGainAmnt = totalGainAmnt + netWorth;
                    WinGOBJ.Add(currentAddedObject);
                }
                else if (currAddedObjParentName == "00_2_3" || currAddedObjParentName == "00_2_0")
                {
                    // The name "00_2_0" is also tested in case 0 and case 2, while "00_2_3" is
                    // also tested in cases 2 and 3. A 10 chip on either adds 110 here and 120 with
                    // its stake.
                    int netWorth = amountofAddedObject * forthreejoin;
                    totalGainAmnt = totalGainAmnt + netWorth;
                    WinGOBJ.Add(currentAddedObject);
                }
                else
                {
                    // A losing chip adds nothing to the gain. Its stake still counts on the loss
                    // side, through the stored "totalbetamount".
                    LossGOBJ.Add(currentAddedObject);
                }

            }
        }
        else
        {
            // The switch has no default and no case 37. For a stored value below 0 or above 37, no
            // loop runs and both lists stay empty. The gain is then 0, the whole stored stake
            // becomes the minus label, and no chip is tweened. Cleanup still empties every list.
            switch (randomGeneratedWinno)
            {
                // Like the 37 block, case 0 tests no outside names, so chips on "1to18", "Red",
                // "ODD", the dozen names and the "2to1" names all lose. Names that also win
                // elsewhere: "0_00" also pays in the 37 block, and "00_2_0" pays here, in the 37
                // block and in case 2. Example: 10 on "0" and 10 on "0_00" add 350 + 170 = 520,
                // then 540 with stakes.
                case 0:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "0")
                        {
                            // Example: 2 on "0" adds 70 and returns 72 once the stake loop has
                            // run.
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "0_2" || currAddedObjParentName == "0_00" || currAddedObjParentName == "1_0")
                        {
                            // For 0, "1_0" pays at the two-part rate, while "0_2_1" below pays at
                            // the three-part rate. A 3 chip on each adds 51 and 33, so 90 with
                            // both stakes.
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "0_2_1" || currAddedObjParentName == "00_2_0")
                        {
                            // The same two names win here as in other blocks: "0_2_1" also pays
                            // for 1 and 2, and "00_2_0" also pays for 37 and 2.
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            // Any outside name such as "Red", "Even" or "1st12" always lands here
                            // for 0, because this block has no branch for them.
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // Each case from 1 through 36 adds outside branches: a "1to18" or "19to36" name, a
                // "Red" or "Black" name, an "ODD" or "Even" name, a dozen name and one "2to1"
                // name. For 1 these are "1to18", "Red", "ODD", "1st12" and "2to1Down". Its
                // three-part list also holds "0_2_1" beside "1to3".
                case 1:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "1")
                        {
                            // Example: 1 on "1" adds 35 and returns 36 with its stake.
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1_0" || currAddedObjParentName == "1_2" || currAddedObjParentName == "1_4")
                        {
                            // The name "1_0" also pays in case 0, so a chip on it wins for either
                            // number. 10 on it adds 170 here.
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "0_2_1" || currAddedObjParentName == "1to3")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to6")
                        {
                            // Example: 5 on "1to6" adds 5 * 5 = 25, then its 5 stake, 30 in all.
                            // The same name also pays in cases 2 through 6.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2_5_1_4")
                        {
                            // Only one four-part name wins for 1. 10 on "2_5_1_4" adds 80, while a
                            // chip on "3_6_2_5" goes to LossGOBJ.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Red" || currAddedObjParentName == "ODD")
                        {
                            // These three names share forlowprofit_1to18. 10 on each of "1to18",
                            // "Red" and "ODD" adds 30 here and 60 with the stakes.
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Down")
                        {
                            // "1st12" and "2to1Down" share one multiplier. 10 on each adds 40 here
                            // and 60 with the stakes.
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // Case 2 has the largest two-part list in the switch, five names including "0_2"
                // and "00_2". It also has four three-part names: "0_2_1", "1to3", "00_2_3" and
                // "00_2_0". Its outside winners are "1to18", "Black", "Even", "1st12" and
                // "2to1Middle".
                case 2:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "2")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2_5" || currAddedObjParentName == "1_2" || currAddedObjParentName == "2_3" || currAddedObjParentName == "0_2" || currAddedObjParentName == "00_2")
                        {
                            // Example: with 2 drawn, 10 on "00_2" adds 170, the same as 10 on
                            // "2_3". After stakes, each returns 180.
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "0_2_1" || currAddedObjParentName == "1to3" || currAddedObjParentName == "00_2_3" || currAddedObjParentName == "00_2_0")
                        {
                            // Example: 10 on "00_2_0" adds 110 and returns 120, and so does 10 on
                            // "1to3".
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to6")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2_5_1_4" || currAddedObjParentName == "3_6_2_5")
                        {
                            // Both four-part names that hold 2 win here. 10 on each adds 160, or
                            // 180 with stakes.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Black" || currAddedObjParentName == "Even")
                        {
                            // For 2 the parity and colour names are "Even" and "Black". A chip on
                            // "Red" or "ODD" falls through to LossGOBJ.
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 3, the four-part list holds only "3_6_2_5" and the six list only "1to6".
                // Outside winners are "1to18", "Red", "ODD", "1st12" and "2to1Up". Unlike case 2,
                // "0_2" and "00_2_0" are not listed here, so chips on them lose when 3 is drawn.
                case 3:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "3")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3_6" || currAddedObjParentName == "00_3" || currAddedObjParentName == "2_3")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to3" || currAddedObjParentName == "00_2_3")
                        {
                            // Example: 10 on "1to3" and 10 on "00_2_3" each add 110, 220 together,
                            // and 240 once both stakes are returned.
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to6")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3_6_2_5")
                        {
                            // Example: 10 on "3_6_2_5" adds 80 and returns 90. The same name also
                            // wins in cases 2, 5 and 6.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Red" || currAddedObjParentName == "ODD")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Up")
                        {
                            // For 3 the "2to1" name is "2to1Up". 10 on "2to1Down" loses here,
                            // while 10 on "2to1Up" adds 20.
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 4 is the first case with two six names, "1to6" and "4to9", and the three
                // name "4to6". Outside winners are "1to18", "Black", "Even", "1st12" and
                // "2to1Down".
                case 4:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "4")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1_4" || currAddedObjParentName == "4_7" || currAddedObjParentName == "4_5")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "4to6")
                        {
                            // "4to6" is tested only in cases 4, 5 and 6. A 10 chip on it adds 110
                            // and returns 120.
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to6" || currAddedObjParentName == "4to9")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2_5_1_4" || currAddedObjParentName == "5_8_4_7")
                        {
                            // Example: with 4 drawn, 10 on "2_5_1_4" and 20 on "5_8_4_7" add 80 +
                            // 160 = 240 here, and 270 after stakes. A chip on "3_6_2_5" is not
                            // listed for 4 and goes to LossGOBJ.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Black" || currAddedObjParentName == "Even")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // Case 5 lists four two-part names and four four-part names. Outside winners are
                // "1to18", "Red", "ODD", "1st12" and "2to1Middle".
                case 5:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "5")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2_5" || currAddedObjParentName == "5_8" || currAddedObjParentName == "4_5" || currAddedObjParentName == "5_6")
                        {
                            // Example: 10 on "5_6" adds 170 here. The same chip also wins in case
                            // 6, which lists "5_6".
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "4to6")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to6" || currAddedObjParentName == "4to9")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3_6_2_5" || currAddedObjParentName == "5_8_4_7" || currAddedObjParentName == "6_9_5_8" || currAddedObjParentName == "2_5_1_4")
                        {
                            // Example: a 10 chip on each of the four four-part names adds 4 * 80 =
                            // 320 here. With the stakes back the gain is 360, so if the stored
                            // total is 40, the plus label shows 320.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Red" || currAddedObjParentName == "ODD")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 6, the chips that win besides those on the number cell are on "3_6", "6_9",
                // "5_6", "4to6", "1to6", "4to9", "3_6_2_5" and "6_9_5_8". Outside winners are
                // "1to18", "Black", "Even", "1st12" and "2to1Up". It is the last case that tests
                // "1to6" and "4to6".
                case 6:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "6")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3_6" || currAddedObjParentName == "6_9" || currAddedObjParentName == "5_6")
                        {
                            // Example: 10 on "6_9" adds 170. The same chip wins for 9 as well,
                            // since case 9 lists "6_9".
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "4to6")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to6" || currAddedObjParentName == "4to9")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3_6_2_5" || currAddedObjParentName == "6_9_5_8")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Black" || currAddedObjParentName == "Even")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // For 7 the three name changes to "7to9" and the six names become "7to12" and
                // "4to9". A chip on "4to6" or "1to6", which paid for 4, 5 and 6, loses here.
                // Outside winners are "1to18", "ODD", "Red", "1st12" and "2to1Down".
                case 7:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "7")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "4_7" || currAddedObjParentName == "7_10" || currAddedObjParentName == "7_8")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to9")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to12" || currAddedObjParentName == "4to9")
                        {
                            // Example: 6 on "4to9" adds 30 for 7, just as it does in the other
                            // five cases that list it: 4, 5, 6, 8 and 9. With its stake it returns
                            // 36.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "5_8_4_7" || currAddedObjParentName == "8_11_7_10")
                        {
                            // Example: 10 on "8_11_7_10" adds 80. The same name also wins in cases
                            // 8, 10 and 11.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 8 lists four two-part and four four-part names. Outside winners are
                // "1to18", "Even", "Black", "1st12" and "2to1Middle". Example: 10 on "8" and 10 on
                // "Black" add 350 + 10 = 360 here and 380 with stakes, so a stored total of 20
                // gives a plus label of 360.
                case 8:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "8")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "8_11" || currAddedObjParentName == "5_8" || currAddedObjParentName == "7_8" || currAddedObjParentName == "8_9")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to9")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to12" || currAddedObjParentName == "4to9")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "5_8_4_7" || currAddedObjParentName == "8_11_7_10" || currAddedObjParentName == "6_9_5_8" || currAddedObjParentName == "9_12_8_11")
                        {
                            // Example: 5 on "9_12_8_11" adds 40. The same chip wins for 9, 11 and
                            // 12 too, and returns 45 with its stake.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Even" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // For 9, the two-part names are "6_9", "9_12" and "8_9", and the four names are
                // "6_9_5_8" and "9_12_8_11". Outside winners are "1to18", "ODD", "Red", "1st12"
                // and "2to1Up". Example: 10 on "9_12" adds 170, and the same chip wins when 12 is
                // drawn, since case 12 lists "9_12".
                case 9:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "9")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "6_9" || currAddedObjParentName == "9_12" || currAddedObjParentName == "8_9")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to9")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to12" || currAddedObjParentName == "4to9")
                        {
                            // This is the last case that tests "4to9". A chip there loses for 10
                            // and every higher number.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "6_9_5_8" || currAddedObjParentName == "9_12_8_11")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // Case 10 switches to the three name "10to12" and the six names "7to12" and
                // "10to15". Outside winners are "1to18", "Even", "Black", "1st12" and "2to1Down".
                // Example: 10 on "7to12" adds 50 and 10 on "1st12" adds 20, 70 here and 90 after
                // stakes.
                case 10:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "10")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7_10" || currAddedObjParentName == "10_13" || currAddedObjParentName == "10_11")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "10to12")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to12" || currAddedObjParentName == "10to15")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "8_11_7_10" || currAddedObjParentName == "11_14_10_13")
                        {
                            // Example: 10 on "11_14_10_13" adds 80 and returns 90. It also wins in
                            // cases 11, 13 and 14.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Even" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 11 the outside names are "ODD" with "Black". Cases 13, 15, 17, 29, 31, 33
                // and 35 use the same pair. The dozen is still "1st12" and the "2to1" name is
                // "2to1Middle". Example: 10 on "ODD" and 10 on "Red" with 11 drawn: "ODD" adds 10
                // and "Red" loses. The gain is 20 against a stored 20, so neither label is
                // created.
                case 11:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "11")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "8_11" || currAddedObjParentName == "11_14" || currAddedObjParentName == "10_11" || currAddedObjParentName == "11_12")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "10to12")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to12" || currAddedObjParentName == "10to15")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "12_15_11_14" || currAddedObjParentName == "9_12_8_11" || currAddedObjParentName == "8_11_7_10" || currAddedObjParentName == "11_14_10_13")
                        {
                            // Case 11 tests four four-part names. 10 on each adds 320 here and 360
                            // with stakes.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 12 the outside names are "Even" and "Red", and the "2to1" name is "2to1Up".
                // It is the last case that tests "1st12", "7to12" and "10to12". Example: 10 on
                // "12" and 10 on "10to12" add 350 + 110 = 460, then 480 with stakes.
                case 12:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "12")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "9_12" || currAddedObjParentName == "12_15" || currAddedObjParentName == "11_12")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "10to12")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "7to12" || currAddedObjParentName == "10to15")
                        {
                            // Example: 10 on "10to15" adds 50 here. The same name is listed in
                            // each case from 10 through 15.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "9_12_8_11" || currAddedObjParentName == "12_15_11_14")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1st12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // From 13 to 24 the dozen branch tests "2nd12", so a chip on "1st12" loses from
                // here on. For 13 the three name is "13to15", the six names are "13to18" and
                // "10to15", and the four names are "14_17_13_16" and "11_14_10_13". Example: 10 on
                // "2nd12" adds 20 and returns 30.
                case 13:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "13")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "10_13" || currAddedObjParentName == "13_16" || currAddedObjParentName == "13_14")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to15")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to18" || currAddedObjParentName == "10to15")
                        {
                            // Example: 10 on "13to18" adds 50 for each of 13 through 18, the six
                            // cases that list it.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "14_17_13_16" || currAddedObjParentName == "11_14_10_13")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 14 lists four two-part and four four-part names. Outside winners are
                // "1to18", "Even", "Red", "2nd12" and "2to1Middle". Example: 10 on "14" and 10 on
                // "14_15" add 350 + 170 = 520, and 540 with stakes. Against a stored total of 20,
                // the plus label reads 520.
                case 14:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "14")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "11_14" || currAddedObjParentName == "14_17" || currAddedObjParentName == "13_14" || currAddedObjParentName == "14_15")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to15")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to18" || currAddedObjParentName == "10to15")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "15_18_14_17" || currAddedObjParentName == "12_15_11_14" || currAddedObjParentName == "11_14_10_13" || currAddedObjParentName == "14_17_13_16")
                        {
                            // Example: 1 on each of the four four-part names adds 4 * 8 = 32 here
                            // and 36 with stakes.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 15 the two-part names are "12_15", "15_18" and "14_15". It is the last case
                // that lists "10to15" and "13to15". Outside winners are "1to18", "ODD", "Black",
                // "2nd12" and "2to1Up".
                case 15:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "15")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "12_15" || currAddedObjParentName == "15_18" || currAddedObjParentName == "14_15")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to15")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to18" || currAddedObjParentName == "10to15")
                        {
                            // Example: 10 on "10to15" adds 50 for 15, as it does in cases 10
                            // through 14, and returns 60.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "12_15_11_14" || currAddedObjParentName == "15_18_14_17")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 16 brings in "16to18" as its three name and "16to21" beside "13to18" as six
                // names. Outside winners are "1to18", "Even", "Red", "2nd12" and "2to1Down".
                // Example: 10 on "16to21" adds 50 here and pays the same for 17 through 21.
                case 16:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "16")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13_16" || currAddedObjParentName == "16_19" || currAddedObjParentName == "16_17")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "16to18")
                        {
                            // Example: 10 on "16to18" adds 110 and returns 120. Cases 17 and 18
                            // list it too.
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to18" || currAddedObjParentName == "16to21")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "17_20_16_19" || currAddedObjParentName == "14_17_13_16")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 17, four two-part names and four four-part names pay. Outside winners are
                // "1to18", "ODD", "Black", "2nd12" and "2to1Middle". Example: 2 on "17_18" adds
                // 34, and 2 on "18_21_17_20" adds 16, returning 36 and 18 with stakes.
                case 17:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "17")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "14_17" || currAddedObjParentName == "17_20" || currAddedObjParentName == "17_18" || currAddedObjParentName == "16_17")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "16to18")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to18" || currAddedObjParentName == "16to21")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "18_21_17_20" || currAddedObjParentName == "15_18_14_17" || currAddedObjParentName == "14_17_13_16" || currAddedObjParentName == "17_20_16_19")
                        {
                            // The name "18_21_17_20" also wins in cases 18, 20 and 21. 10 on it
                            // adds 80 for each of those numbers.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 18 is the last that tests "1to18" and "13to18". Outside winners are "Even",
                // "Red", "2nd12" and "2to1Up". Example: 10 on "1to18" returns 20 here, while the
                // same chip loses for 19, whose branch tests "19to36" instead.
                case 18:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "18")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "15_18" || currAddedObjParentName == "18_21" || currAddedObjParentName == "17_18")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "16to18")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "13to18" || currAddedObjParentName == "16to21")
                        {
                            // Example: 10 on "13to18" adds 50 and 10 on "16to21" adds 50, 100 here
                            // and 120 with stakes.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "15_18_14_17" || currAddedObjParentName == "18_21_17_20")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "1to18" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // From 19 to 36 the even-money branch tests "19to36" instead of "1to18". For 19
                // the three name is "19to21", the six names are "19to24" and "16to21", and the
                // four names are "20_23_19_22" and "17_20_16_19". The other outside winners are
                // "ODD", "Red", "2nd12" and "2to1Down".
                case 19:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "19")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "16_19" || currAddedObjParentName == "19_22" || currAddedObjParentName == "19_20")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to21")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to24" || currAddedObjParentName == "16to21")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "20_23_19_22" || currAddedObjParentName == "17_20_16_19")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Red")
                        {
                            // Example: 10 on "19to36" adds 10 and returns 20, while 10 on "1to18"
                            // goes to LossGOBJ for 19.
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 20 pays four two-part and four four-part names. Outside winners are
                // "19to36", "Even", "Black", "2nd12" and "2to1Middle". Example: 10 each on
                // "19to36", "Black" and "Red" with 20 drawn: two chips add 10 each and "Red"
                // loses. The gain is 40 against a stored 30, so the plus label shows 10.
                case 20:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "20")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "17_20" || currAddedObjParentName == "20_23" || currAddedObjParentName == "19_20" || currAddedObjParentName == "20_21")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to21")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to24" || currAddedObjParentName == "16to21")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "17_20_16_19" || currAddedObjParentName == "20_23_19_22" || currAddedObjParentName == "21_24_20_23" || currAddedObjParentName == "18_21_17_20")
                        {
                            // Example: 5 on "21_24_20_23" adds 40 and returns 45. It also pays in
                            // cases 21, 23 and 24.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 21 the two-part names are "18_21", "21_24" and "20_21". It is the last case
                // that lists "16to21" and "19to21". Outside winners are "19to36", "ODD", "Red",
                // "2nd12" and "2to1Up". Example: 10 on "21_24_20_23" adds 80 and returns 90.
                case 21:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "21")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "18_21" || currAddedObjParentName == "21_24" || currAddedObjParentName == "20_21")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to21")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to24" || currAddedObjParentName == "16to21")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "18_21_17_20" || currAddedObjParentName == "21_24_20_23")
                        {
                            // Only two four-part names win for 21. A chip on "20_23_19_22" goes to
                            // LossGOBJ here.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 22 moves to the three name "22to24" and the six names "19to24" and
                // "22to27". Outside winners are "19to36", "Even", "Black", "2nd12" and "2to1Down".
                // Example: 10 on "22to27" adds 50, and the same chip pays in cases 22 through 27.
                case 22:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "22")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19_22" || currAddedObjParentName == "22_25" || currAddedObjParentName == "22_23")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "22to24")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to24" || currAddedObjParentName == "22to27")
                        {
                            // Example: 10 on "19to24" adds 50 here and returns 60. It is listed in
                            // cases 19 through 24.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "20_23_19_22" || currAddedObjParentName == "23_26_22_25")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 23, four two-part and four four-part names pay. Outside winners are
                // "19to36", "ODD", "Red", "2nd12" and "2to1Middle". Example: 10 on "23" and 10 on
                // "2nd12" add 350 + 20 = 370, then 390 with stakes.
                case 23:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "23")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "20_23" || currAddedObjParentName == "23_26" || currAddedObjParentName == "23_24" || currAddedObjParentName == "22_23")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "22to24")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to24" || currAddedObjParentName == "22to27")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "20_23_19_22" || currAddedObjParentName == "23_26_22_25" || currAddedObjParentName == "21_24_20_23" || currAddedObjParentName == "24_27_23_26")
                        {
                            // Example: 10 on "24_27_23_26" adds 80. The same name also wins in
                            // cases 24, 26 and 27.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 24 is the last that tests "2nd12", "19to24" and "22to24". Outside winners
                // are "19to36", "Even", "Black" and "2to1Up". Example: 10 on "22to24" adds 110 and
                // returns 120.
                case 24:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "24")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "21_24" || currAddedObjParentName == "24_27" || currAddedObjParentName == "23_24")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "22to24")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to24" || currAddedObjParentName == "22to27")
                        {
                            // Example: 10 on each of "19to24" and "22to27" adds 100 here and 120
                            // with stakes.
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "21_24_20_23" || currAddedObjParentName == "24_27_23_26")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "2nd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // From 25 to 36 the dozen branch tests "3rd12". For 25 the three name is "25to27",
                // the six names are "25to30" and "22to27", and the four names are "26_29_25_28"
                // and "23_26_22_25". The other outside winners are "19to36", "ODD", "Red" and
                // "2to1Down". Example: 10 on "3rd12" adds 20 and returns 30.
                case 25:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "25")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "22_25" || currAddedObjParentName == "25_28" || currAddedObjParentName == "25_26")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to27")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to30" || currAddedObjParentName == "22to27")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "26_29_25_28" || currAddedObjParentName == "23_26_22_25")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Down")
                        {
                            // A chip on "2nd12" now falls through to LossGOBJ, while "3rd12" adds
                            // twice its amount.
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // Case 26 pays four two-part and four four-part names. Outside winners are
                // "19to36", "Even", "Black", "3rd12" and "2to1Middle". Example: 10 on "26_27" adds
                // 170 with 26 drawn, and it also wins for 27, because case 27 lists "26_27" too.
                case 26:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "26")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "23_26" || currAddedObjParentName == "26_29" || currAddedObjParentName == "25_26" || currAddedObjParentName == "26_27")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to27")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to30" || currAddedObjParentName == "22to27")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "26_29_25_28" || currAddedObjParentName == "27_30_26_29" || currAddedObjParentName == "23_26_22_25" || currAddedObjParentName == "24_27_23_26")
                        {
                            // Example: 10 on "23_26_22_25" adds 80 here, as it does in cases 22,
                            // 23 and 25.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 27 the two-part names are "24_27", "27_30" and "26_27". It is the last case
                // with "25to27" and "22to27". Outside winners are "19to36", "ODD", "Red", "3rd12"
                // and "2to1Up". Example: 10 on "27" and 10 on "Black" give 350 plus the 10 stake
                // from the number and a loss for "Black". That is a gain of 360 against a stored
                // 20.
                case 27:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "27")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "24_27" || currAddedObjParentName == "27_30" || currAddedObjParentName == "26_27")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to27")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to30" || currAddedObjParentName == "22to27")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "24_27_23_26" || currAddedObjParentName == "27_30_26_29")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // Case 28 brings in "28to30" and, beside "25to30", the six name "28to33". Outside
                // winners are "19to36", "Even", "Black", "3rd12" and "2to1Down". Example: 10 on
                // "28to33" adds 50 for each of 28 through 33.
                case 28:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "28")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25_28" || currAddedObjParentName == "28_31" || currAddedObjParentName == "28_29")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "28to30")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to30" || currAddedObjParentName == "28to33")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "26_29_25_28" || currAddedObjParentName == "29_32_28_31")
                        {
                            // Example: 10 on "29_32_28_31" adds 80 and returns 90. Cases 29, 31
                            // and 32 list it too.
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 29, four two-part and four four-part names pay. The outside names are "ODD"
                // with "Black", as in case 11. The others are "19to36", "3rd12" and "2to1Middle".
                // Example: 10 on "29_30" adds 170 here and also wins for 30.
                case 29:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "29")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "26_29" || currAddedObjParentName == "29_32" || currAddedObjParentName == "28_29" || currAddedObjParentName == "29_30")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "28to30")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to30" || currAddedObjParentName == "28to33")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "30_33_29_32" || currAddedObjParentName == "27_30_26_29" || currAddedObjParentName == "26_29_25_28" || currAddedObjParentName == "29_32_28_31")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 30 is the last that lists "25to30" and "28to30". Outside winners are
                // "19to36", "Even", "Red", "3rd12" and "2to1Up". Example: 10 on "30" and 10 on
                // "2to1Up" add 350 + 20 = 370, and 390 with stakes.
                case 30:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "30")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "29_30" || currAddedObjParentName == "27_30" || currAddedObjParentName == "30_33")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "28to30")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "25to30" || currAddedObjParentName == "28to33")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "27_30_26_29" || currAddedObjParentName == "30_33_29_32")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 31 the three name is "31to33", the six names are "31to36" and "28to33", and
                // the four names are "32_35_31_34" and "29_32_28_31". Outside winners are
                // "19to36", "ODD", "Black", "3rd12" and "2to1Down". Example: 10 on "31to36" adds
                // 50 for each of 31 through 36.
                case 31:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "31")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "28_31" || currAddedObjParentName == "31_34" || currAddedObjParentName == "31_32")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to33")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to36" || currAddedObjParentName == "28to33")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "32_35_31_34" || currAddedObjParentName == "29_32_28_31")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 32 pays four two-part and four four-part names. Outside winners are
                // "19to36", "Even", "Red", "3rd12" and "2to1Middle". Example: 10 on "33_36_32_35"
                // adds 80 here and returns 90.
                case 32:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "32")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31_32" || currAddedObjParentName == "32_33" || currAddedObjParentName == "29_32" || currAddedObjParentName == "32_35")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to33")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to36" || currAddedObjParentName == "28to33")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "32_35_31_34" || currAddedObjParentName == "33_36_32_35" || currAddedObjParentName == "30_33_29_32" || currAddedObjParentName == "29_32_28_31")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // For 33 the two-part names are "30_33", "33_36" and "32_33". It is the last case
                // with "28to33" and "31to33". Outside winners are "19to36", "ODD", "Black",
                // "3rd12" and "2to1Up". Example: 10 on "31to33" adds 110 and returns 120.
                case 33:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "33")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "30_33" || currAddedObjParentName == "33_36" || currAddedObjParentName == "32_33")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to33")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to36" || currAddedObjParentName == "28to33")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "30_33_29_32" || currAddedObjParentName == "33_36_32_35")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Like case 36, case 34 lists only two two-part names, "31_34" and "34_35", one
                // six name, "31to36", and one four name, "32_35_31_34". Outside winners are
                // "19to36", "Even", "Red", "3rd12" and "2to1Down". Example: 10 on "34to36" adds
                // 110 and returns 120.
                case 34:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "34")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31_34" || currAddedObjParentName == "34_35")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "34to36")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to36")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "32_35_31_34")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Down")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
                // For 35 the two-part names are "32_35", "34_35" and "35_36". Outside winners are
                // "19to36", "ODD", "Black", "3rd12" and "2to1Middle". Example: 10 on "35_36" adds
                // 170, and the same chip wins for 36 as well.
                case 35:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "35")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "32_35" || currAddedObjParentName == "34_35" || currAddedObjParentName == "35_36")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "34to36")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to36")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "32_35_31_34" || currAddedObjParentName == "33_36_32_35")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "ODD" || currAddedObjParentName == "Black")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Middle")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);

                        }
                    }
                    break;
                // Case 36 lists two two-part names, "33_36" and "35_36", the three name "34to36",
                // the six name "31to36" and one four name, "33_36_32_35". Outside winners are
                // "19to36", "Even", "Red", "3rd12" and "2to1Up". Example: 10 on "36" and 10 on
                // "Even" add 350 + 10, and 380 with stakes.
                case 36:
                    for (int i = 0; i < totalAddedObject; i++)
                    {
                        GameObject currentAddedObject = MakeBet.instance.Addedlist[i];
                        int amountofAddedObject = MakeBet.instance.amountlist[i];
                        string currAddedObjParentName = currentAddedObject.transform.parent.name;
                        if (currAddedObjParentName == "36")
                        {
                            int netWorth = amountofAddedObject * forsingleno;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "33_36" || currAddedObjParentName == "35_36")
                        {
                            int netWorth = amountofAddedObject * fortwojoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "34to36")
                        {
                            int netWorth = amountofAddedObject * forthreejoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "31to36")
                        {
                            int netWorth = amountofAddedObject * forsixjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "33_36_32_35")
                        {
                            int netWorth = amountofAddedObject * forfourjoin;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "19to36" || currAddedObjParentName == "Even" || currAddedObjParentName == "Red")
                        {
                            int netWorth = amountofAddedObject * forlowprofit_1to18;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else if (currAddedObjParentName == "3rd12" || currAddedObjParentName == "2to1Up")
                        {
                            int netWorth = amountofAddedObject * for1st12_2to1;
                            totalGainAmnt = totalGainAmnt + netWorth;
                            WinGOBJ.Add(currentAddedObject);
                        }
                        else
                        {
                            LossGOBJ.Add(currentAddedObject);
                        }
                    }
                    break;
            }
        }
        // Net loss for the round: total stake minus gross gain. Example: 10 on "7" and 10 on
        // Black, with 7 winning, gives a stake of 20 and a gain of 360, so this is -340. With no
        // winning chip it equals the full stake, and with no chips and no stored stake it is 0. It
        // must be computed before totalbetamount is reset at the end.
        for (int i = 0; i < totalAddedObject; i++)
        {
            // Membership is by reference, so each Addedlist entry whose object is in WinGOBJ gets
            // its own stake back. A chip object listed twice is paid and refunded twice. If an
            // earlier call threw before cleanup, leftover entries would still be in WinGOBJ during
            // this check.
            if (WinGOBJ.Contains(MakeBet.instance.Addedlist[i]))
            {
                // Example: winners staked at 10 and 5 add 15 to the gain, while losing entries add
                // nothing.
                totalGainAmnt = totalGainAmnt + MakeBet.instance.amountlist[i];
            }
        }
        // The stake side comes from the stored "totalbetamount", not from summing amountlist, so
        // both labels follow whatever total was stored. A missing key reads as 0.
        totalpenaltyAmnt = PlayerPrefs.GetInt("totalbetamount") - totalGainAmnt;

        //minus objects
        if (totalpenaltyAmnt > 0)
        {
            // The minus label is created as a child of losscoinGenrateTarget and moves toward
            // CoinLoseMoveTarget over 7 seconds. Example: 30 staked on losing names gives a gain
            // of 0 and the text "-30".
            GameObject LossAmountGameObj = Instantiate(LossPrefab, TableScreenManager.instance.losscoinGenrateTarget.transform);
            // Transform.Find with a plain name searches only direct children. If the prefab lacks
            // a child named "Text" with a Text component, this throws. The method then stops
            // before the balance update and cleanup, leaving the lists and "totalbetamount" as
            // they were.
            LossAmountGameObj.transform.Find("Text").GetComponent<Text>().text = "-" + totalpenaltyAmnt;
            // The target position is read now as a Vector3 value, so if the target moves later,
            // the label still heads to the old spot.
            iTween.MoveTo(LossAmountGameObj, TableScreenManager.instance.CoinLoseMoveTarget.transform.position, 7);
        }


        //plus objects
        if (totalGainAmnt > PlayerPrefs.GetInt("totalbetamount"))
        {
            // totalbetamount has not changed since the penalty line, so this equals
            // -totalpenaltyAmnt. In the example above it is 340. When the gain equals the stake
            // exactly, neither label appears.
            int PlayerGainedWinnning = totalGainAmnt - PlayerPrefs.GetInt("totalbetamount");
            // At most one of the two labels appears per call. A positive penalty means the gain is
            // below the stored total, while this branch needs the gain above it.
            GameObject WinningAmountGameObj = Instantiate(LossPrefab, TableScreenManager.instance.losscoinGenrateTarget.transform);
            // GetComponentInChildren<Image> checks the object itself and then its children, and
            // returns the first Image it finds, so only that one turns green.
            WinningAmountGameObj.GetComponentInChildren<Image>().color = Color.green;
            WinningAmountGameObj.transform.Find("Text").GetComponent<Text>().text = "+" + PlayerGainedWinnning;
            // The plus label moves to WinCoinTarget over 5 seconds, shorter than the 7 seconds
            // used for the minus label.
            iTween.MoveTo(WinningAmountGameObj, TableScreenManager.instance.WinCoinTarget.transform.position, 5);
        }

        //minus objects animation
        for (int i = 0; i < LossGOBJ.Count; i++)
        {
            // All losing chips start their 3.5 second tweens in the same frame. iTween holds its
            // own reference to each chip, so clearing LossGOBJ below does not stop the movement.
            iTween.MoveTo(LossGOBJ[i], TableScreenManager.instance.CoinLoseMoveTarget.transform.position, 3.5f);
        }

        for (int i = 0; i < WinGOBJ.Count; i++)
        {
            // Winning chips move toward WinCoinTarget for the same 3.5 seconds as the losing
            // chips, so both groups arrive together.
            iTween.MoveTo(WinGOBJ[i], TableScreenManager.instance.WinCoinTarget.transform.position, 3.5f);
        }

        // The stored balance changes only in SILVER_COINS mode. In other modes the gain is
        // computed and animated, but no stored balance is touched here. The gross gain is
        // credited: the 10-on-"7" example adds 360.
        if (PlayerPrefs.GetInt("game_mode") == (int)eGameMode.SILVER_COINS)
        {
            // Adds the gross gain with unchecked int addition. When nothing won, the gain is 0 and
            // the same balance is written back. A missing key reads as 0 here, so the first credit
            // starts from 0.
            PlayerPrefs.SetInt("silvercoin", PlayerPrefs.GetInt("silvercoin") + totalGainAmnt);
        }
        // The display reads the key with a default of 5000, which applies only while no
        // "silvercoin" value is stored. Once the credit above has run in SILVER_COINS mode, the
        // key exists and the default no longer applies.
        TableScreenManager.instance.CoinWindows[0].transform.Find("Text").GetComponent<Text>().text = PlayerPrefs.GetInt("silvercoin", 5000).ToString();


        // The lists are emptied only after the tweens have started, and the tweens keep their own
        // references. Emptying them keeps a later call from settling this round's chips again.
        WinGOBJ.Clear();
        LossGOBJ.Clear();
        // MakeBet's lists are emptied, but this method does not destroy their GameObjects. It
        // destroys only the coinInOther entries.
        MakeBet.instance.Addedlist.Clear();
        MakeBet.instance.amountlist.Clear();
        // Unity's Destroy takes effect at the end of the frame, so indexing the list while
        // destroying is fine. The list still holds the references until it is cleared below.
        for (int i = 0; i < MakeBet.instance.coinInOther.Count; i++)
        {
            Destroy(MakeBet.instance.coinInOther[i]);
        }
        // This drops the references to the destroyed objects, which would otherwise stay in the
        // list and compare equal to null.
        MakeBet.instance.coinInOther.Clear();

        // The reset has to come after the penalty and plus computations, which read this key. If
        // it ran earlier, the stake would read as 0, the minus label could never appear, and the
        // plus label would show the gross gain.
        PlayerPrefs.SetInt("totalbetamount", 0);
        // The displayed total always reads "0" here, since the key was just set.
        TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
    }

    /// <summary>
    /// Loads the scene at build index 1 in the default Single mode, which unloads the current scene
    /// along with this component. The returned AsyncOperation is not kept.
    /// </summary>
    public void ExitWinnerWin()
    {
        SceneManager.LoadSceneAsync(1);
    }
}
