/// <summary>
/// A Facebook app request, handed to OnFacebookAppRequestResult.
/// </summary>
public class FacebookRequestData
{
}
