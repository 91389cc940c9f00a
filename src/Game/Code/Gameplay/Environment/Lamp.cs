/*
 * Places a spawned lamp to one side: Spawn moves it 2.95 units right or left of its current
 * position and faces the model to match.
 */
using Game.Code.Gameplay.Props;
using UnityEngine;

namespace Game.Code.Gameplay.Environment
{
    public class Lamp : Spawnable
    {
        [SerializeField] private Transform lampModel;

        public void Spawn(bool isRight)
        {
            Vector3 offset = 2.95f * Vector3.right;
            if (isRight)
            {
                transform.position += offset;
                lampModel.rotation = Quaternion.identity;
            }
            else
            {
                // Left-side lamps have their model turned 180 degrees about Y.
                transform.position -= offset;
                lampModel.rotation = Quaternion.Euler(new Vector3(0,180,0));
            }
        }
    }
}
