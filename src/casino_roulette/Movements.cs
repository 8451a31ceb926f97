/*
 * Holds a RectTransform reference for the inspector; Start, Move and Update have empty bodies, so
 * nothing moves at run time.
 */
using UnityEngine;

namespace casino_roulette
{
    public class Movements : MonoBehaviour
    {
        public RectTransform allOBJ;
        void Start()
        {
            
        }

     
        public void Move(int x)
        {
            
        }

        // Update is called once per frame
        void Update()
        {
             
        }
    }
}
