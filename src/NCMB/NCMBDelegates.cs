/*
 * Callback signatures for results; every one takes an NCMBException error, along with a status
 * code and text or bytes, raw bytes, a count, one object or a list, depending on the call.
 */
using System.Collections.Generic;

namespace NCMB
{
    internal delegate void HttpClientCallback(int statusCode, string responseData, NCMBException e);

    internal delegate void HttpClientFileDataCallback(int statusCode, byte[] responseData, NCMBException e);

    public delegate void NCMBCallback(NCMBException error);

    public delegate void NCMBCountCallback(int count, NCMBException error);

    public delegate void NCMBExecuteScriptCallback(byte[] data, NCMBException error);

    public delegate void NCMBGetCallback<T>(T obj, NCMBException error);

    public delegate void NCMBGetFileCallback(byte[] data, NCMBException error);

    public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);
}
