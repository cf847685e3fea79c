/*
 * Holds the current user's id as a shared static value, which is 0 until it is assigned.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
public class Me
{
    public static long userId = 0;
}
}
