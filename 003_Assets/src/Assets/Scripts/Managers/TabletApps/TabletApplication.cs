/*
 * Marks a gadget application as a tablet app without adding any members.
 */
using Assets.Scripts.Actions;

namespace Assets.Scripts.Managers.TabletApps
{
    public class TabletApplication : GadgetApplication
    {
        public TabletApplication()
        {
        }
    }    
}
