/*
 * Table background carousel: currentBgIndex picks the centre sprite from tableSprites, and the
 * neighbours on each side are shown as previews, wrapping at both ends. The index starts from the
 * saved preference and is changed by ChangeTable. It is written back only by OnSelectBG.
 */
using UnityEngine;
using UnityEngine.UI;
public class BackgroundSelection : MonoBehaviour
{
    public Image tableImage;
    public Sprite[] tableSprites;
    public Image rightTableImage;
    public Image leftTableImage;

    private int currentBgIndex = 0;

    private void AssignTableSprite()
    {
        tableImage.sprite = tableSprites[currentBgIndex];
        ChangeSideTables();
    }

    private void ChangeSideTables()
    {
        // The right preview wraps forward; for example, with 3 sprites and index 2, rightIndex 3
        // becomes 0.
        int rightIndex = currentBgIndex + 1;

        Debug.LogError("rightIndex = " + rightIndex);

        if (rightIndex >= tableSprites.Length)
        {
            rightIndex = 0;
        }

        if (rightIndex < 0)
        {
            rightIndex = tableSprites.Length - 1;
        }

        rightTableImage.sprite = tableSprites[rightIndex];

        // The left preview wraps backward; for example, index 0 gives -1, which becomes the last
        // index, 2 with 3 sprites.
        int leftIndex = currentBgIndex - 1;

        if (leftIndex >= tableSprites.Length)
        {
            leftIndex = 0;
        }

        if (leftIndex < 0)
        {
            leftIndex = tableSprites.Length - 1;
        }

        Debug.LogError("leftIndex = " + leftIndex);

        leftTableImage.sprite = tableSprites[leftIndex];
    }

    public void ChangeTable(bool isShowNext)
    {
        SoundManager.instance.PlayClickSound();
        // Stepping back from 0 wraps to the last sprite, and stepping forward past the end wraps
        // to 0, so the index stays within tableSprites.
        if (isShowNext is false)
        {
            currentBgIndex--; ;
            if (currentBgIndex < 0)
            {
                currentBgIndex = tableSprites.Length - 1;
            }
        }
        else
        {
            currentBgIndex++;
            if (currentBgIndex >= tableSprites.Length)
            {
                currentBgIndex = 0;
            }
        }
        AssignTableSprite();
    }

    public void OnClickOnClose()
    {
        MainMenuController.instance.ToggleScreen(ScreenType.AMBIENCE, false, true, "", false, true);
    }

    public void OnClickOnPlay()
    {
        SoundManager.instance.PlayClickSound();
        MainMenuController.instance.LoadInGameScene();
    }

    public void OnSelectBG()
    {
        // The index is saved before the screen closes, and the main menu icon is refreshed
        // afterwards so it reads the new value.
        PlayerPrefsData.SaveData(PrefsKey.SelectedAmbienceIndex, currentBgIndex);
        OnClickOnClose();
        MainMenuController.instance.SetAmbienceIcon();
    }

    private void Start()
    {
        // The stored value is used directly as an index, so it must lie within tableSprites or the
        // sprite lookup throws.
        currentBgIndex = PlayerPrefsData.GetInt(PrefsKey.SelectedAmbienceIndex);
        AssignTableSprite();
    }
}
