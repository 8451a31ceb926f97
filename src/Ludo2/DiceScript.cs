using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    /// <summary>
    /// One seat's dice. A tap rolls it on the seat's own turn; a computer seat rolls it from
    /// script; a roll another player made arrives from the server with its number. The number is
    /// handed to the seat when the roll animation ends.
    /// </summary>
    public class DiceScript : MonoBehaviour
    {
        /// <summary>
        /// The faces, indexed by DiceNumber.
        /// </summary>
        public Sprite[] diceSprites;

        PlayerScript playerScript;
        Action<DiceNumber> onDiceNumberFound;
        string diceColor;
        Image diceImage;
        Button diceButton;
        bool isInteractable;
        bool isRolling;

        public void Init(PlayerScript playerScriptToAssign, Action<DiceNumber> callBackMethod, string colorName)
        {
            playerScript = playerScriptToAssign;
            onDiceNumberFound = callBackMethod;
            diceColor = colorName;
            diceImage = GetComponent<Image>();
            diceButton = GetComponent<Button>();
            diceButton.onClick.AddListener(() => OnClickOnDice(false, false));
            ToggleDice(false, false);
        }

        /// <summary>
        /// Shows or hides the dice; only a shown, interactable dice answers a tap.
        /// </summary>
        public void ToggleDice(bool isShow, bool isInteractableDice)
        {
            isInteractable = isShow && isInteractableDice;
            diceImage.enabled = isShow;
            diceButton.interactable = isInteractable;
        }

        /// <summary>
        /// isRollThroughScript: rolled by the game, not by a tap. isNumberGiven: the number is
        /// diceNumber (a roll the server reported), else the seat draws it and, online, sends it.
        /// </summary>
        public void OnClickOnDice(bool isRollThroughScript, bool isNumberGiven, DiceNumber diceNumber = DiceNumber.ONE)
        {
            if (isRolling)
            {
                return;
            }
            if (!isRollThroughScript)
            {
                // A tap rolls only the local player's own dice, on its turn, with time left.
                if (!isInteractable || !playerScript.IsMe() || !playerScript.IsTimeAvailableToPlay())
                {
                    return;
                }
            }
            ToggleDice(true, false);
            if (!isNumberGiven)
            {
                diceNumber = playerScript.GetDiceNumber();
                GameMode gameMode = GlobalGameManager.instance.GetMatchDetails().gameMode;
                if (gameMode != GameMode.OFFLINE && gameMode != GameMode.LOCAL_PLAYER && playerScript.IsMe() && SocketController.instance != null)
                {
                    SocketController.instance.SendDiceRequest(diceNumber);
                }
            }
            StartCoroutine(WaitAndShowDiceNumber(diceNumber));
        }

        IEnumerator WaitAndShowDiceNumber(DiceNumber diceNumber)
        {
            isRolling = true;
            SoundManager.instance.PlaySound(Sounds.Dice);
            for (int i = 0; i < 10; i++)
            {
                SetFace((DiceNumber)UnityEngine.Random.Range(0, Enum.GetNames(typeof(DiceNumber)).Length));
                yield return new WaitForSeconds(GameConstant.DICE_ANIMATION_DELAY);
            }
            SetFace(diceNumber);
            isRolling = false;
            Debug.Log(diceColor + " dice number = " + diceNumber);
            if (onDiceNumberFound != null)
            {
                onDiceNumberFound(diceNumber);
            }
        }

        void SetFace(DiceNumber diceNumber)
        {
            if ((int)diceNumber < diceSprites.Length)
            {
                diceImage.sprite = diceSprites[(int)diceNumber];
            }
        }
    }
}
