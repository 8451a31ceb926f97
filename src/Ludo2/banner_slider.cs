/*
 * Builds a banner carousel from remote data. showbanners resets the global sprite list, requests
 * the banner list, and asks WebServices to download each entry's image. Each download callback
 * adds a banner prefab to container and an indicator button to button_container. enablee waits two
 * seconds, then removes the FetchingData screen and enables the scene's ScrollSnapRect.
 */
using Ludo2;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Ludo2
{
/// <summary>
/// These are the JSON shapes for the banner list reply and for a notice text reply.
/// </summary>
[Serializable]
public class Banner
{
    public int banner_id;
    public string banner_image;
    public string banner_tt;
}

[Serializable]
public class Banner_responce
{
    public bool status;
    public List<Banner> result;
}

[Serializable]
public class Notice_responce
{
    public bool status;
    public Notice_text_obj result;
}

[Serializable]
public class Notice_text_obj
{
    public string ftbanner_text;
}


public class banner_slider : MonoBehaviour
{

    int all_banner=0;

    public Image banner_image;
   
    public GameObject container;

    public GameObject button_container;

    public GameObject banner_prefab;
    public GameObject button_prefab;
    void Start()
    {

    }

    public IEnumerator showbanners()
    {
        GlobalGameManager.instance.banner_imageList = new List<Sprite>();
        UnityWebRequest banners = UnityWebRequest.Get($"http://api.example:3001/getbannerapi");
        yield return banners.SendWebRequest();

        Debug.Log("banner react respponce = " + banners.downloadHandler.text);
        Banner_responce refer_res5 = JsonConvert.DeserializeObject<Banner_responce>(banners.downloadHandler.text);
        if (refer_res5.status == true)
        {
            // The count comes from the list, but rows are only added when each download callback
            // runs.
            all_banner = refer_res5.result.Count;
            foreach (Banner item in refer_res5.result)
            {

                WebServices.instance.DownloadImage_banner(item.banner_image, "facebook", (downloadedSprite, imageName) =>
                          {
                              addbanner(downloadedSprite);
                          });
            }
        }
    }
    /// <summary>
    /// One banner and one indicator are added together, so the two containers keep equal child
    /// counts.
    /// </summary>
    void addbanner(Sprite downloadedSprite)
    {
        GameObject goo = Instantiate(banner_prefab, container.transform);
        goo.GetComponent<Image>().sprite = downloadedSprite;
        Instantiate(button_prefab, button_container.transform);
    }
   

    void Update()
    {
        
    }


    /// <summary>
    /// A fixed two-second delay decides when the loading screen is removed; it does not wait for
    /// the banner downloads.
    /// </summary>
    public IEnumerator enablee()
    {
        yield return new WaitForSeconds(2f);
        MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
        FindObjectOfType<ScrollSnapRect>().enabled=true;

    }
}
}
