/*
 * Removes a particle object once its effects finish, checking every half second from the moment it
 * is enabled. When pooled is set, a finished effect goes back to the object pool. Otherwise it is
 * deactivated or destroyed, depending on onlyDeactivate.
 */
using System.Collections;
using UnityEngine;
using Game.Code.Pool;
using Game.Code.Utilities;

namespace Game.Code.Gameplay.Environment
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleDestructor : MonoBehaviour
    {
        [SerializeField] private bool onlyDeactivate = false;
        [SerializeField] private bool pooled = false;
        
        private ParticleSystem particle;

        private void Awake()
        {
            particle = GetComponent<ParticleSystem>();
        }

        private void OnEnable()
        {
            // The check starts on every enable, so a pooled or reactivated object begins a fresh
            // check each time it comes back.
            StartCoroutine(CheckIfAlive());
        }
        
        private IEnumerator CheckIfAlive ()
        {
            while(true)
            {
                yield return new WaitForSeconds(0.5f);
                // IsAlive(true) also counts child particle systems.
                if(!particle.IsAlive(true))
                {
                    if (pooled)
                    {
                        ObjectPool.Instance.Despawn(gameObject);
                        break;
                    }
                    
                    if (onlyDeactivate)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                    break;
                }
            } 
        }
    }
}
