using UnityEngine;

namespace Ludo2
{
    /// <summary>
    /// One cell of a seat's path: where a token stands there, the sorting layer it takes, the seat
    /// (colour) the path was built for and the dot that highlights the cell.
    /// </summary>
    [System.Serializable]
    public class WayPoint
    {
        public Vector3 pos;
        public int layer;
        public int colorindex;
        public SpriteRenderer splash_dot;
    }
}
