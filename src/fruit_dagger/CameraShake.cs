using DG.Tweening;
using UnityEngine;

namespace fruit_dagger
{
    /// <summary>
    /// Shakes the camera it sits on; GameManager calls it when that player hits a bomb.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        public void ShakeCamera()
        {
            transform.DOShakePosition(0.5f, 0.1f, 10, 50);
        }
    }
}
