/*
 * An empty class with no members or behaviour.
 */
namespace Common.InfoBar
{
    public class BeldaviaInfoBar
    {
    }
}
