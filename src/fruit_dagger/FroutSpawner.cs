using System.Collections.Generic;
using UnityEngine;

namespace fruit_dagger
{
    /// <summary>
    /// Throws the fruits of one player's side. SpawnRate is the time between two throws; the arcade
    /// mode of GameManager lowers it while the round runs.
    /// Throws start with GameManager.StartGame and stop at game over. Each throw is a child object named
    /// "Fruit", or "Bomb" one time in BombChance, that stays in the air for AirTime seconds (game time,
    /// so a raised timeScale throws faster and a pause stops it). Slice(i) cuts the i-th piece in the air:
    /// a fruit is smashed, a bomb hits the player. A fruit that falls unsliced is dropped; a bomb falls
    /// harmlessly. In split screen the second half of GameManager.Spawners throws for player 2.
    /// </summary>
    public class FroutSpawner : MonoBehaviour
    {
        public float SpawnRate = 1f;
        public float AirTime = 3f;
        public float BombChance = 0.2f;

        private readonly List<GameObject> inAir = new List<GameObject>();
        private readonly List<float> fallsAt = new List<float>();
        private float nextThrow;

        private int Player
        {
            get
            {
                GameManager gm = GameManager.instance;
                int index = System.Array.IndexOf(gm.Spawners, this);
                return gm.gameMode == GameManager.GameMode.MultiplayerSplitScreen && index * 2 >= gm.Spawners.Length ? 2 : 1;
            }
        }

        void Update()
        {
            GameManager gm = GameManager.instance;
            if (gm == null || !gm.GameStarted || gm.GameOver)
            {
                nextThrow = Time.time + SpawnRate;
                return;
            }
            for (int i = inAir.Count - 1; i >= 0 && !gm.GameOver; i--)
            {
                if (fallsAt[i] > Time.time)
                    continue;
                bool fruit = Take(i);
                if (fruit && Player == 1)
                    gm.FruitDroped();
                else if (fruit)
                    gm.FruitDropedp2();
            }
            if (!gm.GameOver && Time.time >= nextThrow)
            {
                nextThrow = Time.time + Mathf.Max(SpawnRate, 0.1f);
                GameObject piece = new GameObject(Random.value < BombChance ? "Bomb" : "Fruit");
                piece.transform.SetParent(transform, false);
                inAir.Add(piece);
                fallsAt.Add(Time.time + AirTime);
            }
        }

        /// <summary>The blade cuts the i-th piece in the air (in throw order).</summary>
        public void Slice(int index)
        {
            GameManager gm = GameManager.instance;
            if (index < 0 || index >= inAir.Count || gm.GameOver)
                return;
            int player = Player;
            if (!Take(index))
                gm.BombHit(player);
            else if (player == 1)
                gm.FruitSmashed();
            else
                gm.FruitSmashedPlayer2();
        }

        /// <summary>Removes the i-th piece from the air; tells whether it was a fruit.</summary>
        private bool Take(int index)
        {
            GameObject piece = inAir[index];
            inAir.RemoveAt(index);
            fallsAt.RemoveAt(index);
            bool fruit = piece.name == "Fruit";
            Destroy(piece);
            return fruit;
        }
    }
}
