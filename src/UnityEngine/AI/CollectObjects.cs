/*
 * Three named options, valued 0, 1 and 2 in declared order.
 */
namespace UnityEngine.AI
{
    public enum CollectObjects
    {
        All,
        Volume,
        Children,
    }
}
