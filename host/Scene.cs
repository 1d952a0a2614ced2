using System;
using UnityEngine;

namespace CarromHost
{
    /// <summary>Small helpers for building scenes in code, as the editor would lay them out.</summary>
    static class Scene
    {
        public static GameObject Make(string name, GameObject parent, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static GameObject Make(string name, GameObject parent, Vector3 position, params Type[] components)
        {
            GameObject go = Make(name, parent, components);
            go.transform.position = position;
            return go;
        }

        /// <summary>An object that starts inactive, as a hidden screen or message does.</summary>
        public static GameObject Hidden(string name, GameObject parent, params Type[] components)
        {
            GameObject go = Make(name, parent, components);
            go.SetActive(false);
            return go;
        }

        public static Renderer Paint(GameObject go, Color color)
        {
            Renderer r = go.AddComponent<Renderer>();
            r.sharedMaterial = new Material(go.name, color);
            return r;
        }

        /// <summary>The sound manager with a named clip for each of its sounds.</summary>
        public static SoundManager Sounds()
        {
            SoundManager s = Make("SoundManager", null).AddComponent<SoundManager>();
            s.foulAudioClip = new AudioClip("foul");
            s.buttonAudioClip = new AudioClip("button");
            s.coinbPockettedAudioClip = new AudioClip("pocket");
            s.striker_border_AudioClip = new AudioClip("striker_border");
            s.striker_coin_AudioClip = new AudioClip("striker_coin");
            s.coin_coin_AudioClip = new AudioClip("coin_coin");
            s.coin_borderAudioClip = new AudioClip("coin_border");
            return s;
        }
    }
}
