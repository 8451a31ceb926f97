/*
 * Downloads an asset bundle through Unity's cache, shows its progress under a caller-supplied
 * loading object, then stores one named prefab from it in a shared slot. Each public entry
 * coroutine starts the request, shows the downloading panel and hands the request to a polling
 * coroutine. The polling coroutine updates a fill bar and percent label every 0.1 seconds. When
 * the request finishes, it loads the asset, sets a PlayerPrefs flag and hides the download UI. It
 * then unloads the bundle but keeps the loaded objects. Callers reach the component through the
 * static instance set in Awake.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Loadassetsbundle : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is unusable before that and refers to whichever component awoke
    /// last.
    /// </summary>
    public static Loadassetsbundle instance;
    // Start is called before the first frame update
    void Start()
    {

    }
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Returns after one frame without waiting for the download. The transfer continues in
    /// progressbar, which runs on this component and stops if the component is disabled or
    /// destroyed. Version 0 reuses a bundle already cached for this URL at version 0 instead of
    /// downloading it again.
    /// </summary>
    public IEnumerator loadassets(string bundleurl, string assetsname, GameObject loadingparent, gameassetsdownloadlist assetstype)
    {
        // Start a download of the asset bundle
        WWW _www = WWW.LoadFromCacheOrDownload(bundleurl, 0);
        loadingparent.transform.Find("download/downloading").gameObject.SetActive(true);

        StartCoroutine(progressbar(_www, bundleurl, assetsname, loadingparent, assetstype));

        Debug.LogError("request sended");

        yield return null;
    }
    /// <summary>
    /// loadingparent must contain download/downloading/fill with an Image and fill/Text with a Text
    /// for the progress updates to work.
    /// </summary>
    public IEnumerator progressbar(WWW web, string bundleurl, string assetsname, GameObject loadingparent, gameassetsdownloadlist assetstype)
    {
        while (web.isDone == false)
        {
            // Re-shown on every poll, so the bar reappears if the panel is hidden while the
            // download is still running.
            if(!loadingparent.transform.Find("download").gameObject.active)
            {
                loadingparent.transform.Find("download").gameObject.SetActive(true);
            }
            
            loadingparent.transform.Find("download/downloading/fill").GetComponent<Image>().fillAmount = web.progress;
            // Progress is a 0 to 1 fraction, so 0.456 becomes 45.6, which Convert.ToInt32 rounds
            // to 46 and shows as "46%".
            loadingparent.transform.Find("download/downloading/fill/Text").GetComponent<Text>().text =   Convert.ToInt32(web.progress * 100).ToString() + "%";
            Debug.LogError("progress bar= "+web.progress);
            // WaitForSeconds counts scaled game time, so a time scale of zero stalls this loop.
            yield return new WaitForSeconds(0.1f);
        }

        if(web.error!= null)
        {
            Debug.LogError("assets bundle download error = "+ web.error);
        }

        if (web.isDone)
        {
            Debug.LogError("isfile saved in local = " + File.Exists(Application.persistentDataPath + "/" + "bundle" + "/" + assetsname));
            Debug.LogError("downloaded assets path = " + File.Exists(Application.persistentDataPath)); 
            Debug.LogError("request responced");
            AssetBundle bundle = web.assetBundle;
            Debug.LogError("request responced 2");
            // A failed download or non-bundle data gives a null assetBundle. The progress panel is
            // then hidden, and nothing is stored or flagged.
            if (bundle == null)
            {
                Debug.LogError("Failed to download AssetBundle!");
                loadingparent.transform.Find("download/downloading").gameObject.SetActive(false);
                yield break;
            }
            // The key is the asset name itself, set to 1 to record a successful download.
            PlayerPrefs.SetInt(assetsname, 1);
            Debug.LogError("request responced");
            Debug.LogError("instanciated request responced 2");

            // The enum value is the array index, so the array must be longer than the largest
            // gameassetsdownloadlist value. The cast gives null if the named asset is missing or
            // is not a GameObject.
            global_all_scene_manager.instance.assetsbundlelistgameobject[(int)assetstype] = bundle.LoadAsset(assetsname) as GameObject;
           
            loadingparent.transform.Find("download").gameObject.SetActive(false);
            // Unload(false) frees the bundle data but keeps the prefab just loaded, so the stored
            // reference stays valid.
            bundle.Unload(false);
            
        }

    }


    /// <summary>
    /// Follows the same start-and-return pattern as loadassets, but isteenpatti, not an asset type,
    /// picks the target slot and the menu icons to update.
    /// </summary>
    public IEnumerator loadassets_and_wait(string bundleurl, string assetsname, GameObject loadingparent,bool isteenpatti, Teenpatti_Games teenpattigames,bool ispool)
    {
        // Start a download of the asset bundle
        WWW _www = WWW.LoadFromCacheOrDownload(bundleurl, 0);
        loadingparent.transform.Find("download/downloading").gameObject.SetActive(true);

        StartCoroutine(progressbar_and_wait(_www, bundleurl, assetsname, loadingparent,isteenpatti,teenpattigames,ispool));

        Debug.LogError("request sended");

        yield return null;
    }
    public IEnumerator progressbar_and_wait(WWW web, string bundleurl, string assetsname, GameObject loadingparent, bool isteenpatti, Teenpatti_Games teenpattigames,bool ispool)
    {
        while (web.isDone == false)
        {
            if(!loadingparent.transform.Find("download").gameObject.active)
            {
                loadingparent.transform.Find("download").gameObject.SetActive(true);
            }
            loadingparent.transform.Find("download/downloading/fill").GetComponent<Image>().fillAmount = web.progress;

            loadingparent.transform.Find("download/downloading/fill/Text").GetComponent<Text>().text =   Convert.ToInt32(web.progress * 100).ToString() + "%";

            Debug.LogError("progress bar= " + web.progress);
            yield return new WaitForSeconds(0.1f);
        }
        Debug.LogError("downloaded assets");

        if (web.isDone)
        {
            Debug.LogError("downloaded assets");
            Debug.LogError("request responced");
            AssetBundle bundle = web.assetBundle;
            Debug.LogError("request responced 2");
            if (bundle == null)
            {
                Debug.LogError("Failed to download AssetBundle!");
                loadingparent.transform.Find("download/downloading").gameObject.SetActive(false);
                yield break;
            }
            PlayerPrefs.SetInt(assetsname, 1);
            Debug.LogError("request responced");
            Debug.LogError("instanciated request responced 2");

            loadingparent.transform.Find("download").gameObject.SetActive(false);
            // Teen patti data goes into TEENPATTI_DATA and hides the download badge on four game
            // icons. Each hide runs only while MainMenuController.instance is non-null.
            if (isteenpatti)
            {
                global_all_scene_manager.instance.assetsbundlelistgameobject[(int)gameassetsdownloadlist.TEENPATTI_DATA] = bundle.LoadAsset(assetsname) as GameObject;

                if (MainMenuController.instance != null)
                   MainMenuRoomHandller.instance.teenpatti_gameicon.transform.Find("download").gameObject.SetActive(false);
              if (MainMenuController.instance != null)
                   MainMenuRoomHandller.instance.Joker_gameicon.transform.Find("download").gameObject.SetActive(false);
                if(MainMenuController.instance != null)
                    MainMenuRoomHandller.instance.muflis_gameicon.transform.Find("download").gameObject.SetActive(false);
                if(MainMenuController.instance != null)
                    MainMenuRoomHandller.instance.AK47_gameicon.transform.Find("download").gameObject.SetActive(false);

            }
            else
            {
                // Any call with isteenpatti false goes here. The prefab goes into RUMMY_DATA and,
                // through a second LoadAsset of the same name, into the Game_Rummy entry of
                // gameScensPrefabs.
                global_all_scene_manager.instance.assetsbundlelistgameobject[(int)gameassetsdownloadlist.RUMMY_DATA] = bundle.LoadAsset(assetsname) as GameObject;
                Debug.LogError("downloaded assets = " + global_all_scene_manager.instance.assetsbundlelistgameobject[(int)gameassetsdownloadlist.RUMMY_DATA]);
                GlobalGameManager.instance.gameScensPrefabs[(int)GlobalGameManager.GAME_LIST.Game_Rummy] = bundle.LoadAsset(assetsname) as GameObject;
                // The three rummy badges are hidden only when a MainMenuRoomHandller instance
                // exists.
                if (MainMenuRoomHandller.instance != null)
                {
                    MainMenuRoomHandller.instance.Point_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
                    MainMenuRoomHandller.instance.Pool_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
                    MainMenuRoomHandller.instance.Deal_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);

                }
               

            }
            bundle.Unload(false);
            
        }

    }



}
