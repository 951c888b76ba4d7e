/*
 * Declares a subclass of MD5 with no members of its own, so all behaviour comes from the base
 * type.
 */
namespace Framework.Utils
{
    public class MD5CryptoServiceProvider : MD5
    {

    }
}
