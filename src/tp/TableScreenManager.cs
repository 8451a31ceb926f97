using System.Collections;
using SocketIO_tp;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace tp
{
    /// <summary>
    /// The Teen Patti table screen: the dealer shop canvas, the switch-table error and leaving the
    /// room. isres is set when the server resyncs the turn timer after a return (checkUser).
    /// </summary>
    public class TableScreenManager : MonoBehaviour
    {
        public static TableScreenManager Instance;
        public GameObject girlShopCanvas;
        public GameObject errorMessage;
        public GameObject LoadingPanel;
        public bool isres;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Shown when the server answers NO to a switch table request.
        /// </summary>
        public void showErrorMessage()
        {
            errorMessage.SetActive(true);
        }

        /// <summary>
        /// 3 leaves the room: the server is told which user leaves which room with the event of the
        /// game mode, then the table's socket objects go and the lobby scene is loaded.
        /// </summary>
        public void LeaveRoomBTN(int i)
        {
            if (i == 3)
            {
                LoadingPanel.SetActive(true);
                JSONObject jobj = new JSONObject();
                jobj.AddField("userId", DataManager.Instance.userId);
                jobj.AddField("roomId", DataManager.Instance.roomId);
                if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                {
                    TestSocketIO.Instance.SendData("leaveRoom", jobj, "");
                }
                else if (PlayerPrefs.GetInt("game_mode") == 3)
                {
                    TestSocketIO.Instance.SendData("leaveRoom2patti", jobj, "");
                }
                else
                {
                    TestSocketIO.Instance.SendData("leaveRoomVariation", jobj, "");
                }
                StartCoroutine(exit_click());
            }
        }

        /// <summary>
        /// Waits for the leave event to go out, destroys the socket objects, DataManager and the
        /// table, turns the lobby music back on and loads scene 0.
        /// </summary>
        public IEnumerator exit_click()
        {
            yield return new WaitForSeconds(0.5f);
            Destroy(TestSocketIO.Instance.gameObject);
            Destroy(SocketIOComponent.instance.gameObject);
            Destroy(DataManager.Instance.gameObject);
            Destroy(GameManage.Instance.gameObject);
            SoundManager.instance.ToggleBgMusic(true);
            SceneManager.LoadScene(0);
        }
    }
}
