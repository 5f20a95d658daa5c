/*
 * Holds route strings appended to HTTPClientMain's base url.
 */
namespace Rooster
{
    public class HTTPRoutes
    {
        public const string GET_FRIEND_LIST = "users/fblogin";
    }
}
