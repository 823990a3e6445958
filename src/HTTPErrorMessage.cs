/// <summary>
/// Maps an HTTPStatusCode to a fixed, readable message, one string per listed code.
/// </summary>
public static class HTTPErrorMessage
{
    public static string Get(HTTPStatusCode httpStatusCode)
    {
        switch (httpStatusCode)
        {
            case HTTPStatusCode.RequiredAccessToken:
                return "Required Access Token";
            case HTTPStatusCode.InvalidToken:
                return "Invalid Token";
            case HTTPStatusCode.Failed:
                return "Failed";
            case HTTPStatusCode.UserCheat:
                return "UserCheat";
            case HTTPStatusCode.NoNetwork:
                return "No Network";
            case HTTPStatusCode.NoResponse:
                return "No Response from server";
            case HTTPStatusCode.NoServer:
                return "Cannot Find Server/Server down for Maintenance";
            // Any status not listed above gets this generic text.
            default:
                return "Unknown Error";
        }
    }
}
