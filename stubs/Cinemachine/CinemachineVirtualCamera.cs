// Stand-in for Cinemachine: a virtual camera component holding its lens settings; as the brain does, the live one carries its lens to Camera.main.
using System;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 10f };

        private void LateUpdate()
        {
            Camera.main.orthographicSize = m_Lens.OrthographicSize;
        }
    }
}
