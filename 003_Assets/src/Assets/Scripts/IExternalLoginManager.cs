namespace Assets.Scripts
{
    /// <summary>
    /// The external account the user logged in with; signed out when the user logs out.
    /// </summary>
    public interface IExternalLoginManager
    {
        void SignOut();
    }
}
