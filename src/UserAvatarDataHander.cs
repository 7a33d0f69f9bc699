/// <summary>
/// Handler of the avatar requests (UserAvatarData). A request with AutoDelete hands itself back
/// here once it has answered, and its callback is dropped.
/// </summary>
public class UserAvatarDataHander : ConfigHandler<UserAvatarDataHander>
{
    public void RemoveAvatarTextureCallBack(UserAvatarData avatarData)
    {
        Common.Log("RemoveAvatarTextureCallBack " + avatarData.Token);
        avatarData.RemoveAvatarTexture();
    }
}
