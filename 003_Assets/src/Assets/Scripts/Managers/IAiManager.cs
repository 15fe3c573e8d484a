
/*
 * Contract with an Update taking elapsed time and a parameterless FixedUpdate.
 */
namespace Assets.Scripts.Managers
{
    public interface IAiManager
    {
        void Update(float timeElapsed);
        void FixedUpdate();
    }
}
