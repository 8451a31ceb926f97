using UnityEngine;

namespace fruit_dagger
{
    /// <summary>
    /// Throws the fruits of one player's side. SpawnRate is the time between two throws; the arcade
    /// mode of GameManager lowers it while the round runs.
    /// </summary>
    public class FroutSpawner : MonoBehaviour
    {
        public float SpawnRate = 1f;
    }
}
