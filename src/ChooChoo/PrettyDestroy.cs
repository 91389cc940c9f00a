/*
 * Replaces the train with a dust particle effect, placing the dust at the train's local position
 * raised by 3 on y and moved by 7 on z, then hiding the train.
 */
using UnityEngine;

namespace ChooChoo
{
    public class PrettyDestroy : MonoBehaviour
    {
        [SerializeField] private ParticleSystem dust;
        [SerializeField] private GameObject train;

        public void DoIt(bool isGameOver)
        {
            dust.transform.localPosition = new Vector3(train.transform.localPosition.x, train.transform.localPosition.y+3f, train.transform.localPosition.z+7f);
            dust.gameObject.SetActive(true);
            train.SetActive(false);
        }
    }
}
