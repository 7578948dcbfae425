/*
 * Lists four HTTP request methods as internal enum values.
 */
namespace NCMB.Internal
{
    internal enum ConnectType
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
