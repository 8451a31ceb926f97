using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    public class profile_seraching_animation : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            
        }

        /// <summary>
        /// Moves in world space to x and z zero at a constant speed. Each enable starts a new tween
        /// from the current position.
        /// </summary>
        private void OnEnable() {
        var pos = new Vector3();
                pos.y = 286795;
            gameObject.transform.DOMove(pos, 65000f).SetEase(Ease.Linear);
    }
        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
