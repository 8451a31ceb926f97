/*
 * Rotates banner sprites as children of this object. Once the global manager reports a nonzero
 * banner count and its sprite list has reached that count, a loop runs every five seconds: it
 * animates out and destroys child 0, then instantiates the prefab with the next sprite. The index
 * starts at 1 and wraps to 0, so three sprites show as 1, 2, 0, 1 and so on. SnapTo works
 * separately and scrolls the content panel to a target.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using System.Linq;

public class autoscroll_banner_ad : MonoBehaviour
{
    public List<Sprite> targets;
    public GameObject images_prefab;
    public static autoscroll_banner_ad instance;
    int currunt_index = 1;
    public ScrollRect scrollRect;
    public RectTransform contentPanel;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        currunt_index = 1;
        StartCoroutine(change_target_start());


    }
    public IEnumerator change_target_start()
    {
        yield return new WaitUntil(() => GlobalGameManager.instance.all_banner > 0);
        Debug.Log("calling from change target"+ GlobalGameManager.instance.all_banner + " images count = "+ GlobalGameManager.instance.banner_imageList.Count);
        yield return new WaitUntil(() => GlobalGameManager.instance.banner_imageList.Count == GlobalGameManager.instance.all_banner);
        // Assigning the list shares the manager's list rather than copying it.
        targets = GlobalGameManager.instance.banner_imageList;
        StartCoroutine(change_target());

    }
    public IEnumerator change_target()
    {
        yield return new WaitForSeconds(3);


        // Assumes a child with AnimatableObject already exists when the first pass runs.
        this.transform.GetChild(0).GetComponent<AnimatableObject>().Animate(false);
      
            Destroy(this.transform.GetChild(0).gameObject, 0.1f);
        if (currunt_index >= targets.Count)
        {
            currunt_index = 0;
        }
        yield return new WaitForSeconds(2);
        Debug.LogError(currunt_index);
        // The index is checked again because the shared list may change during the wait.
        if (currunt_index >= targets.Count)
        {
            currunt_index = 0;
        }
        GameObject images = Instantiate(images_prefab, this.transform);
        images.GetComponent<Image>().sprite = targets[currunt_index];
        images.gameObject.GetComponent<AnimatableObject>().Animate(true);
        currunt_index++;

        // Each pass starts a fresh coroutine instead of looping.
        StartCoroutine(change_target());
    }
    public void SnapTo(RectTransform target)
    {
        Canvas.ForceUpdateCanvases();

        contentPanel.anchoredPosition =
            (Vector2)scrollRect.transform.InverseTransformPoint(contentPanel.position)
            - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
