using Assets.Scripts.Managers;
using UnityEngine;

public class SelvitiaTest : MonoBehaviour
{
    private readonly IInterfaceManager _interfaceManager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
