/*
 * Base view for board applications. Draw activates the object, Redraw is an empty hook that
 * subclasses override, and ClearChildren destroys every child under a relative path.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts.UI.Mid.Tablet {
    public class BoardAppView : MonoBehaviour
    {

        public virtual void Draw(Managers.TabletApps.GadgetApplication peek)
        {
            gameObject.SetActive(true);
        }

        public void ClearChildren(string path) {
            // A path that does not resolve makes Find return null, and iterating it throws.
            foreach (Transform child in transform.Find(path)) {
                Destroy(child.gameObject);
            }
        }

        public virtual void Redraw(){ }
    }
}
