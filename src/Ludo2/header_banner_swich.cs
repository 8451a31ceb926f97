/*
 * Moves header content through three fixed x positions for as long as the object stays enabled,
 * tweening for one second and then holding for five.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;
using DG.Tweening;

namespace Ludo2
{
public class header_banner_swich : MonoBehaviour
{
    float[] pos = {-6.706287f,-11.177145f,-2.235429f};
    public ScrollView scroll;
    public Transform content;
    public int post_index = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        StartCoroutine(switch_benner());
    }

    IEnumerator switch_benner()
    {
        Debug.Log("xx = " + content.position.x);
        Debug.Log("xx to move = " + pos[post_index]);
        content.DOMoveX(pos[post_index], 1);
        yield return new WaitForSeconds(5f);
        // post_index runs 0, 1, 2 and then wraps to 0, matching the three entries of pos.
        if (post_index != 2)
        {
            post_index++;
        }
        else
        {
            post_index = 0;
        }
        // Each pass starts a new coroutine instead of looping, and each OnEnable starts another
        // chain.
        StartCoroutine(switch_benner());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
}
