// Stand-in for a type of the Play Games plugin, which can't be had here: named by Result and
// called by nothing, so it is empty.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
