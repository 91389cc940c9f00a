/*
 * On start, begins loading the Core scene additively without waiting for it to finish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CalsaLio.Loader
{
    public class LoadCalsaLio : MonoBehaviour
    {
        private void Start()
        {
            SceneManager.LoadSceneAsync("Core",   LoadSceneMode.Additive);
        }
    }
}
