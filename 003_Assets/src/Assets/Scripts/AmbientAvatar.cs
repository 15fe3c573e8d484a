/*
 * An avatar that creates its own Ambient object right after base setup; its empty Start overrides
 * the base, so the owner and non-owner start hooks never run.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;

namespace Assets.Scripts
{
    public class AmbientAvatar : Avatar
    {
        public Ambient Ambient { get; set; }

        protected override void Awake()
        {
            base.Awake();
            Ambient = new Ambient();
        }
        
        protected override void Start()
        {

        }

        private void Update()
        {
            
        }
    }
}
