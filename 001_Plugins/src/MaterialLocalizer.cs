/*
 * Gives the sibling MeshRenderer the material listed for the current language and deactivates the
 * object when that language has no material. Init runs from Awake and is public. A missing
 * language yields a default node with a null material.
 */
using System;
using System.Linq;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

public class MaterialLocalizer : MonoBehaviour
{
    [SerializeField] private MaterialLocalizerNode[] _materialNodes = new MaterialLocalizerNode[2];
    public MeshRenderer MeshRenderer;

    public void Init()
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer)
        {
            MeshRenderer = meshRenderer;
            // Two nodes for the same language make SingleOrDefault throw.
            MaterialLocalizerNode node = _materialNodes.SingleOrDefault(x => x.Ltype == Localizer.Instance.CurrentLanguage);
            if (node.Material != null)
            {
                gameObject.SetActive(true);
                MeshRenderer.material = node.Material;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
    
    private void Awake()
    {
        Init();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    [Serializable]
    public struct MaterialLocalizerNode
    {
        public LanguageType Ltype;
        public Material Material;
    }
}
