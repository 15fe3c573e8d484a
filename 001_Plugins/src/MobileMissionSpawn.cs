using UnityEngine;
using UnityEngine.EventSystems;

using Assets.Scripts.UI;
/// <summary>
/// Inherits UIElement and adds no behavior of its own.
/// </summary>
public class MobileMissionSpawn : UIElement
{
    public MobileMissionSpawn()
    {

    }
    // Use this for initialization
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
