namespace Assets.Scripts.UI.ScenarioSetup
{
    /// <summary>
    /// Kind of row a MethodParameterButtonView shows; MethodDetail rows have the see-more and
    /// image buttons.
    /// </summary>
    public enum MethodDetailType
    {
        MethodDetail,
    }
}
