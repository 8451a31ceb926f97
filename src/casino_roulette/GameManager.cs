/*
 * Builds the table's player rows from DataManager.playerdata. Each rebuild destroys the old rows
 * and instantiates one prefab per entry under userparent, filling its PlayerDataList with the
 * name, ids and avatar sprite. A rebuild happens when DataManager reports a join, and through
 * OnEnable when the table becomes active after players have already arrived. AllUsers keeps the
 * rows in the same order as playerdata, and OnDisconnectUser relies on that to remove a row by
 * index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace casino_roulette
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;
        public PlayerDataList[] playerList;

        [Serializable]
        public class PlayerData
        {
            public int no;
            public string name;
            public string userId;
            public int avtarId;
        }

        public List<PlayerData> playerData;

        public GameObject userprefab; 
        public Transform userparent;

        void Awake()
        {
            // Assigned in Awake, so DataManager reaches the most recently woken table.
            Instance = this;
        }

        public void OnEnable()
        {
            if (DataManager.Instance.playerdata.Count > 0)
            {
                OnSetPlayerData();
            }
        }

        public void OnSetPlayerData()
        {
            for (int i = 0; i < AllUsers.Count; i++)
            {
                // Destroy takes effect at the end of the frame, while Clear drops the references
                // at once.
                Destroy(AllUsers[i]);
            }
            AllUsers.Clear();
            for (int i = 0; i < DataManager.Instance.playerdata.Count; i++)
            {
                GameObject user = Instantiate(userprefab);
                user.transform.SetParent(userparent);
                Debug.Log("set parent other = "+ user.transform.parent.name);
                Debug.Log("set parent other = " + user.name);
                // SetParent keeps world scale by default, so the scale is reset to match the
                // parent.
                user.transform.localScale = new Vector3(1, 1, 1);
                user.GetComponent<PlayerDataList>().avtarId = DataManager.Instance.playerdata[i].avatarId;
                user.GetComponent<PlayerDataList>().name = DataManager.Instance.playerdata[i].name;
                user.GetComponent<PlayerDataList>().userId = DataManager.Instance.playerdata[i].userId;
                user.GetComponent<PlayerDataList>().roomId = DataManager.Instance.playerdata[i].roomId;

                // Avatar ids start at 1. For example, id 3 uses avtarSprite[2], and id 0 would
                // index -1 and throw.
                user.GetComponent<PlayerDataList>().profileImg.sprite = DataManager.Instance.avtarSprite[DataManager.Instance.playerdata[i].avatarId - 1];
                user.GetComponent<PlayerDataList>().playerNameText.text = DataManager.Instance.playerdata[i].name;
                AllUsers.Add(user);
            }
        }
        public List<GameObject> AllUsers;
        public GameObject[] users;
    }
}
