using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
    /**
     * The callback interface for asynchronous operations.
     *
     * @param <R> The result type for the method being waited for
     */
    public interface ResultCallback<R> where R : Result
    {
        /**
         * The result of the async operation.
         *
         * @param result The result of the async operation
         */
        void onResult(R result);
    }


}
