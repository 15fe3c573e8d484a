/*
 * Holds a user's account data: identity strings, email and its confirmation flag, remaining trial
 * days, and a multiplayer permission flag.
 */
namespace Assets.Scripts
{
    public class UserInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public bool EmailConfirmed { get; set; }
        public int TrialDaysLeft { get; set; }
        public bool HasMultiplayerPermission { get; set; }
    }
}
