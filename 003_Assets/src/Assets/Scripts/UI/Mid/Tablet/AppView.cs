/*
 * Base panel for a tablet app: Draw shows its GameObject, subclasses override Draw, Redraw and
 * ForceQuit, and ClearChildren destroys the children under a named sub-path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Mid.Tablet {
    public class AppView : MonoBehaviour {

        public virtual void Draw(Managers.TabletApps.GadgetApplication peek){
            gameObject.SetActive(true);
        }

        public virtual void ForceQuit() {

        }
        
        public void ClearChildren(string path) {
            foreach (Transform child in transform.Find(path)) {
                Destroy(child.gameObject);
            }
        }

        public virtual void Redraw() {

        }

    }
}
