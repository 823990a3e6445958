/// <summary>
/// Error codes of a server request, shown to the player through HTTPErrorMessage.Get.
/// </summary>
public enum HTTPStatusCode
{
    RequiredAccessToken,
    InvalidToken,
    Failed,
    UserCheat,
    NoNetwork,
    NoResponse,
    NoServer
}
