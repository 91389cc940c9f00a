// Stand-in for UnityEngine (Unity's engine API): Instantiate, copying serialized fields and remapping inner references.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    Serialization.CopyFields(c, pair.Value, o => map.TryGetValue(o, out Object m) ? m : o, 0);
                    if (c is Behaviour b)
                    {
                        ((Behaviour)pair.Value).enabled = b.enabled;
                    }
                }
            }
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            MakeLive(clone, parent == null ? SceneManager.TargetScene : parent.gameObject.sceneData);
            if (clone.activeInHierarchy)
            {
                clone.PropagateActive(true);
            }
            return map[original];
        }

        static void MakeLive(GameObject go, SceneData scene)
        {
            go.sceneData = scene;
            PlayerLoop.gameObjects.Add(go);
            foreach (Transform child in go.transform.children)
            {
                MakeLive(child.gameObject, scene);
            }
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false) { layer = source.layer, tag = source.tag };
            go.SetActive(source.activeSelf);
            // Only sizeDelta is copied from a RectTransform; Unity's clone also keeps anchors,
            // pivot and anchored position.
            if (source.transform is RectTransform srt)
            {
                ((RectTransform)go.AddComponent(typeof(RectTransform))).sizeDelta = srt.sizeDelta;
            }
            Transform t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = t;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)System.Activator.CreateInstance(source.components[i].GetType(), true);
                c.gameObject = go;
                go.components.Add(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            }
            return go;
        }
    }
}
