/*
 * Declares Result, whose one member getStatus returns a Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }    


}
