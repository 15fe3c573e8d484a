/*
 * Spawns NumberOfNPC yellow "@" labels when the scene starts. A SpawnType of 0 builds TextMeshPro
 * components, and any other value builds legacy TextMesh components, which depend on TheFont.
 */
using UnityEngine;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {

        public int SpawnType;
        public Font TheFont;
        public int NumberOfNPC = 12;

        void Awake()
        {
        }
        // Use this for initialization
        void Start()
        {

            // Every object is placed at (0,0,0), so with the default of 12 they all stack on one
            // spot.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro floatingText = go.AddComponent<TextMeshPro>();
                    floatingText.alignment = TextAlignmentOptions.Center;
                    floatingText.fontSize = 96;
                    floatingText.text = "@";
                    floatingText.color = new Color32(255, 255, 0, 255); ;
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh floatingText = go.AddComponent<TextMesh>();
                    // TextMesh draws through the font's material, so the material is put on the
                    // renderer as well as setting the font. This fails if TheFont is not assigned.
                    floatingText.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    floatingText.font = TheFont;
                    floatingText.anchor = TextAnchor.MiddleCenter;
                    floatingText.fontSize = 96;
                    floatingText.color = new Color32(255, 255, 0, 255); ;
                    floatingText.text = "@";
                }
            }
        }
    }
}
