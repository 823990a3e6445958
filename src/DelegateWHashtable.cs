using System.Collections;

/// <summary>
/// Callback of an HttpRequestCall, given the decoded answer of the server.
/// </summary>
public delegate void DelegateWHashtable(Hashtable data);
