// Stands in for Android's Android.Runtime.ResourceIdManager.
namespace Android.Runtime;

public static class ResourceIdManager
{
    /// <summary>
    /// This library has no Android resources, so there are no ids to update.
    /// </summary>
    public static void UpdateIdValues()
    {
    }
}
