/*
 * Holds what one HTTP request needs: the verb as a lowercase string, the URL, a success callback,
 * an optional failure callback and an optional Hashtable payload. The four constructors differ
 * only in whether they set onFail and data; fields left unset stay null.
 */
using System.Collections;

public class HttpRequestCall
{
	/// <summary>
	/// Turns the Method enum into the verb kept in requestType. Both enum values have an entry, but
	/// any other cast integer would make the lookup throw KeyNotFoundException.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<Method, string> httpRequestStrDic = new System.Collections.Generic.Dictionary<Method, string>() { 
		{ Method.POST, "post" }, 
		{ Method.GET, "get" } 
	};
    public string url;
	/// <summary>
	/// Kept as the string "post" or "get" rather than the enum.
	/// </summary>
	public string requestType;
    public DelegateWHashtable onSuccess;
	public DelegateWHashtable onFail;
    public Hashtable data;

    public HttpRequestCall(Method requestType, string url, DelegateWHashtable onSuccess)
    {
		this.requestType = httpRequestStrDic[requestType];
        this.url = url;
        this.onSuccess = onSuccess;
    }

    public HttpRequestCall(Method requestType, string url, DelegateWHashtable onSuccess, DelegateWHashtable onFail)
    {
        this.requestType = httpRequestStrDic[requestType];
        this.url = url;
        this.onSuccess = onSuccess;
		this.onFail = onFail;
    }

    public HttpRequestCall(Method requestType, string url, DelegateWHashtable onSuccess, Hashtable data)
    {
        this.requestType = httpRequestStrDic[requestType];
        this.url = url;
        this.onSuccess = onSuccess;
        this.data = data;
    }

    public HttpRequestCall(Method requestType, string url, DelegateWHashtable onSuccess, DelegateWHashtable onFail, Hashtable data)
    {
        this.requestType = httpRequestStrDic[requestType];
        this.url = url;
        this.onSuccess = onSuccess;
		this.onFail = onFail;
        this.data = data;
    }

    public enum Method
    {
        POST,
        GET
    }
}
