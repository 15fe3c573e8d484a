/*
 * Applies the texture listed for the current language to this object's renderer material as its
 * main texture, and deactivates the object when none is listed. Start calls Init once, and calling
 * Init again reapplies the texture for whatever language is current then.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Linq;
using UnityEngine;

public class TextureLocalizer : MonoBehaviour {

    [Serializable]
    public struct TextureLocalizerNode
    {
        public LanguageType Ltype;
        public Texture2D TextureObj;
    }

    [SerializeField]
    TextureLocalizerNode[] _textureNodes = new TextureLocalizerNode[2];

    public void Init()
    {
        var renderer = GetComponent<Renderer>();
        if (renderer)
        {
            renderer.material.EnableKeyword("_NORMALMAP");
            renderer.material.EnableKeyword("_METALLICGLOSSMAP");

            // With no match, FirstOrDefault yields a default struct whose null TextureObj hides
            // the object; duplicate languages resolve to the first entry.
            var nodesWithCurrentLang = _textureNodes.FirstOrDefault(x => x.Ltype == Localizer.Instance.CurrentLanguage);

            if (nodesWithCurrentLang.TextureObj != null)
            {
                gameObject.SetActive(true);
                renderer.material.SetTexture("_MainTex", nodesWithCurrentLang.TextureObj);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
	// Use this for initialization
	void Start () {
        Init();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
