/*
 * Holds the transforms of one avatar's desk, chair and placement slots, plus at most one object
 * shown on the tabletop. ShowObject replaces any shown object with a networked instance of the
 * named prefab and keeps it attached to the tabletop. RemoveObject destroys that object and clears
 * ActiveObject.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PersonalEnvironment
    {
        public Transform Desk { get; set; }
        public Transform Chair { get; set; }
        public Transform TableTop { get; set; }
        public Transform ChairSitSlot { get; set; }
        public Transform ChairStandSlot { get; set; }
        public Transform DeskSitPosSlot { get; set; }
        public Transform DeskStandPosSlot { get; set; }
        public TextMesh OverlayText { get; set; }

        public string ActiveObject { get; private set; }

        private GameObject _paper;

        public GameObject ShowObject(string visualName)
        {
            // An empty or null name also clears the tabletop; when nothing is shown, RemoveObject
            // does nothing.
            if (_paper || string.IsNullOrEmpty(visualName))
            {
                RemoveObject();
            }
            if (string.IsNullOrEmpty(visualName))
            {
                return null;
            }
            // The prefab path is built by inserting visualName into both placeholders of the
            // desktop-item format.
            _paper = KarmaNetwork.Instantiate(string.Format(KarmaResources.GetPath(PrefabType.DesktopItem), visualName, visualName), TableTop.position, TableTop.rotation);
            // Parenting and then zeroing the local pose pins the object exactly on TableTop and
            // makes it follow the desk.
            _paper.transform.parent = TableTop;
            _paper.transform.localPosition = Vector3.zero;
            _paper.transform.localRotation = Quaternion.identity;
            ActiveObject = visualName;
            return _paper;
        }

        public void RemoveObject()
        {
            if (_paper)
            {
                KarmaNetwork.Destroy(_paper);
                ActiveObject = null;
            }
        }
    }
}
