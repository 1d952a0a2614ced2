// Stand-in for the TouchScript library's touch visualizer: a copy of the proxy prefab per touch,
// shown when the touch begins and updated as it moves, removed when it ends.
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Behaviors.Visualizer
{
    public class TouchProxy : MonoBehaviour
    {
        /// <summary>Follows the touch: the proxy stands over the touch's point.</summary>
        protected internal virtual void updateOnce(TouchPoint touch)
        {
            transform.position = Camera.Unproject(touch.Position);
        }

        public void Hide() { gameObject.SetActive(false); }
    }

    public class TouchVisualizer : MonoBehaviour
    {
        public TouchProxy CursorPrefab;
        Dictionary<int, TouchProxy> proxies = new Dictionary<int, TouchProxy>();

        internal void Began(TouchPoint touch)
        {
            TouchProxy proxy = Instantiate(CursorPrefab);
            proxy.name = CursorPrefab.name + " " + touch.Name;
            proxy.transform.SetParent(transform);
            proxy.gameObject.SetActive(true);
            proxies[touch.Id] = proxy;
            proxy.updateOnce(touch);
        }

        internal void Moved(TouchPoint touch)
        {
            TouchProxy proxy;
            if (proxies.TryGetValue(touch.Id, out proxy)) proxy.updateOnce(touch);
        }

        internal void Ended(TouchPoint touch)
        {
            TouchProxy proxy;
            if (!proxies.TryGetValue(touch.Id, out proxy)) return;
            proxies.Remove(touch.Id);
            Destroy(proxy.gameObject);
        }

        internal override void Cloned() { base.Cloned(); proxies = new Dictionary<int, TouchProxy>(); }
    }
}
