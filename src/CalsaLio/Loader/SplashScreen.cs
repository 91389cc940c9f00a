/*
 * Keeps the splash object alive until two flags are both set. One is set when a 1.5-second logo
 * coroutine started in Awake ends, and the other when the current game's gameplay scene reports
 * loaded through sceneLoaded. Update polls both flags and destroys the object, and OnDestroy
 * unsubscribes from the event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CalsaLio.Loader
{
    public class SplashScreen : MonoBehaviour
    {
        private bool isLogoEnd;
        private bool isLoadGame;

        public Slider loadingSlider;
        public Animator loadingAnimator;

        [SerializeField]
        private string hidingTriggerName = "Hide";
        
         public void LoadingAction()
        {
           loadingSlider.value = 1f;
           
        }

        private System.Collections.IEnumerator OpenSplashScene()
        {
            // The float overload of Random.Range is inclusive, so the animation plays at a speed
            // between 0.6 and 1.
            float targetSpeed = Random.Range(0.6f, 1f);
            loadingAnimator.speed = targetSpeed;
            loadingAnimator.Play("LaodingAnim");
          
            yield return new WaitForSeconds(1.5f);
            isLogoEnd = true;
        }
        
       

        private void Awake()
        {
            StartCoroutine(OpenSplashScene());
            
            SceneManager.sceneLoaded += OnLoadScene;
        }

        private void Update()
        {
            if (isLogoEnd && isLoadGame)
            {
                TryHideSplashScreen();
            }
        }

        private void OnLoadScene(Scene scene, LoadSceneMode mode)
        {
            // The name is compared with SceneName.GAMEPLAY as computed now, so it must match the
            // game that is current when the scene loads.
            if (scene.name == SceneName.GAMEPLAY)
            {
                isLoadGame = true;
            }
        }

        private void TryHideSplashScreen()
        {
            Destroy(gameObject);
        }

        private void Hide()
        {
            Animator animator = GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetTrigger(hidingTriggerName);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnLoadScene;
        }
    }
}
