/*
 * Lets the player pick a display name and an avatar for a private table, then hands off to the
 * main menu as either create or join. Start fills the name from the player profile, builds one
 * avatar button per sprite named by its index, and selects avatar 0. Each selection stores the
 * index on GlobalGameManager and shows only the matching Select marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivateTableMainMenu : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector or by OnSelectMode; decides whether Play raises CREATE_ROOM or
    /// JOIN_ROOM.
    /// </summary>
    [SerializeField]
    private bool isCreate;
    public GameObject avtarPrefab;
    public Transform container;
    public InputField nameField;

    //_______________________________________ all the on Click events are defined in this function, UI events have separate function  _________________________________

    public void OnClickOnPlay()
    {
        GlobalGameManager.instance.privateUserName = nameField.text;
        if (isCreate == true)
        {
            MainMenuController.instance.HandleUiEvents(MainMenuButtonEvent.CREATE_ROOM);
            return;
        }

        MainMenuController.instance.HandleUiEvents(MainMenuButtonEvent.JOIN_ROOM);
    }

    private void OnSelectAvtar(int index)
    {
        GlobalGameManager.instance.privateAvtarIndex = $"{index}";
        for (int i = 0; i < container.childCount; i++)
        {
            container.GetChild(i).Find("Select").gameObject.SetActive(container.GetChild(i).name == $"{index}");
        }
    }

    public void OnSelectMode(bool iscreate)
    {
        isCreate = iscreate;
    }

    private void Start()
    {
        nameField.text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
        for (int i = 0; i < GlobalGameManager.instance.avatarSprites.Length; i++)
        {
            GameObject avtrPrefab = Instantiate(avtarPrefab, container);
            avtrPrefab.transform.Find("Mask/Photo").GetComponent<Image>().sprite = GlobalGameManager.instance.avatarSprites[i];
            avtrPrefab.name = $"{i}";
            // Copies the loop counter so each listener keeps its own index; capturing i directly
            // would give every button the final value.
            int index = i;
            avtrPrefab.GetComponent<Button>().onClick.AddListener(() => OnSelectAvtar(index));
        }

        OnSelectAvtar(0);
    }
}
