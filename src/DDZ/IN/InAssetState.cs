/*
 * After None there are three groups, each with in-progress, retry, error and success states;
 * values count up from None at 0.
 */
namespace DDZ.IN
{
    public enum InAssetState
    {
        None,
        Initing,
        InitRetry,
        InitError,
        InitSuccess,

        VerIng,
        VerRetry,
        VerError,
        VeSuccess,

        MainTagIng,
        MainTagRetry,
        MainTagError,
        MainTagSuccess,
    }
}
