/*
 * Names the HTML layouts; Vertical is the only one.
 */
namespace Common.Support
{
    public enum HTMLLayout
    {
        Vertical
    }
}
