/*
 * Adds a row to the winners list on each call to init, writing the name, score and winning amount
 * into child Text objects of the prefab found by name. It then downloads the profile picture in a
 * coroutine and sets it as the row's sprite. The static instance is set in Awake so other code can
 * add rows.
 */
using fruit_dagger;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class winner_mamagment : MonoBehaviour
    {

        public static winner_mamagment instance;
        public Transform context;
        public GameObject win_prefab;
        void Awake()
        {
            instance = this;
        }

        void Start()
        {

        }



        public void init(string name,string totalscore,string winner_amt,string profile_url)
        {
            GameObject procard = Instantiate(win_prefab, context);

            // The prefab must contain children named name, score, winamt and profile; otherwise
            // Find returns null and this line throws.
            procard.transform.Find("name").GetComponent<Text>().text = name;
            procard.transform.Find("score").GetComponent<Text>().text = "Total score\n" + totalscore;

            procard.transform.Find("winamt").GetComponent<Text>().text = winner_amt + "";

            StartCoroutine(download_profile_img(procard.transform.Find("profile").GetComponent<Image>(), profile_url));
        }

        IEnumerator download_profile_img(Image img, string v1)
        {
            WWWForm Form = new WWWForm();


            Debug.Log(v1);
            UnityWebRequest Request = UnityWebRequestTexture.GetTexture(v1);
            yield return Request.SendWebRequest();


            // Only network errors are checked, so an HTTP error reply is still passed to the
            // texture decode.
            if (!Request.isNetworkError)
            {
                Texture2D t = DownloadHandlerTexture.GetContent(Request);
                // The sprite covers the whole downloaded texture, with its pivot at the centre.
                img.sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));

            }
        }

        GameObject GetChildWithName(string name)
        {
            Transform KidTransform = context.transform.Find(name);
            if (KidTransform != null)
                return KidTransform.gameObject;
            return null;

        }

        void Update()
        {

        }
    }
}
