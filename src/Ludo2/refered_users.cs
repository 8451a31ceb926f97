using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    /// <summary>
    /// Has no behaviour yet; Start and Update are both empty.
    /// </summary>
    public class refered_users : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
