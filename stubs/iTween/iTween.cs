// Stand-in for the iTween plug-in (tweens run by a component on the moved object). Not iTween's
// code; only what src/ calls: MoveTo(target, position, time), moved linearly in the frame pump.
using UnityEngine;

public partial class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, elapsed;

    /// <summary>Moves target's world position to position over time seconds; the tween lives on the target.</summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.time = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (time <= 0f || elapsed >= time)
        {
            transform.position = to;
            Destroy(this);
            return;
        }
        transform.position = Vector3.Lerp(from, to, elapsed / time);
    }
}
