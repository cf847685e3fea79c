/*
 * Countdown type values from 0 (none) to 3.
 */
namespace DDZ
{
    public enum CountDownType
    {
        typeNone = 0,
        typeOne = 1,
        typeTwo = 2,
        typeThree = 3,
    }
}
