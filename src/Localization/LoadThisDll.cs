/*
 * Declares an empty public class whose only member is a parameterless constructor that does
 * nothing.
 */
namespace Localization
{
    public class LoadThisDll
    {
        public LoadThisDll()
        {
        }
    }
}
