/*
 * Quality levels; Mobile is 0, so it is the default.
 */
namespace AmplifyColor
{
    public enum Quality
    {
        Mobile,
        Standard,
    }
}
