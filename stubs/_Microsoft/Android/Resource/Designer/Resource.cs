// Stands in for Android's generated resource designer base class; this library has no resources.
namespace _Microsoft.Android.Resource.Designer;

public class Resource
{
}
