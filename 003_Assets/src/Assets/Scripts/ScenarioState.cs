namespace Assets.Scripts
{
    /// <summary>
    /// Played state stored in PlayerPrefs under the scenario name; 1 is the value the setup
    /// buttons read as solved (-1, no entry, is not started).
    /// </summary>
    public enum ScenarioState
    {
        Finished = 1,
    }
}
