using System;
using System.Collections.Generic;

public class UserAvatarData
{
    public string UserId;
    public string AvatarId;
    public string PlatformKey;
    public string PlatformId;
    public string URL;
    GetAvatarTextureResult _resultCallBack;
    public string Token;

    public bool SaveCache;
    public bool SaveFile;
    public bool AutoDelete;

    void LoadUserAvatarTexture()
    {
        var savePath = Global.Instance.GetUserAvatarPath(UserId);
        var saveUrl = string.Format("file://{0}", savePath);
        var texture = CacheManager.AddAvatarTexture(saveUrl);
        // A non-null Texture on the cache entry counts as a hit and is reported without any
        // network request.
        if (texture.Texture != null)
        {
            Common.Log("LoadUserAvatarTexture 读取本地缓存图片");
            LoadUserAvatarTextureHandle(texture.Texture);
            return;
        }

        Common.Log("LoadUserAvatarTexture URL:" + URL);
        // With no cache hit and no URL, the method returns without invoking the callback or the
        // AutoDelete removal.
        if (URL == null)
            return;
        GameHTTP.WWWLoadTextureHelper.LoadTexture(URL, obj =>
        {
            var result = obj as UnityEngine.Texture2D;
            if (result == null)
            {
                // A failed download is still reported, but the message has no "texture" key.
                Common.Log("LoadUserAvatarTexture 获取不到纹理 texture is null");
                LoadUserAvatarTextureHandle();

            }

            else if (result.width == 8 && result.height == 8)
            {
                Common.Log("LoadUserAvatarTexture 判断是问号图片");
                Common.Log("LoadUserAvatarTexture 宽度 " + result.width + " 高度 " + result.height);
                LoadUserAvatarTextureHandle();
            }
      
            else
            {
                // SaveCache stores the texture under the same saveUrl, so the next request hits
                // the cache check at the top. SaveFile writes PNG bytes to savePath.
                if (SaveCache)
                {
                    var texture1 = CacheManager.AddAvatarTexture(saveUrl);
                    texture1.SaveTexture(result);
                }

                if (SaveFile)
                {
                    Global.Instance.SaveAvatarImagePath(result.EncodeToPNG(), savePath);
                }
      
                LoadUserAvatarTextureHandle(result);
            }
        });

    }

    void LoadPlatformAvatarTexture()
    {
        // The same platform key and id give the same path that GameBaseUserData uses for
        // platformAvatarPath.
        var savePath = Global.Instance.GetPlatformAvatarPath(PlatformKey, PlatformId);
        var saveUrl = string.Format("file://{0}", savePath);
        var texture = CacheManager.AddAvatarTexture(saveUrl);
        if (texture.Texture != null)
        {
            Common.Log("LoadPlatformAvatarTexture 读取本地缓存图片");
            LoadPlatformAvatarTextureHandle(texture.Texture);
            return;
        }

        Common.Log("LoadPlatformAvatarTexture URL:" + URL);
        if (URL == null)
            return;

        GameHTTP.WWWLoadTextureHelper.LoadTexture(URL, obj =>
        {
            var result = obj as UnityEngine.Texture2D;
            if (result == null)
            {
                Common.Log("LoadPlatformAvatarTexture 获取不到纹理 texture is null");
                LoadPlatformAvatarTextureHandle();

            }

            else if (result.width == 8 && result.height == 8)
            {
                Common.Log("LoadPlatformAvatarTexture 判断是问号图片");
                Common.Log("LoadPlatformAvatarTexture 宽度 " + result.width + " 高度 " + result.height);
                LoadPlatformAvatarTextureHandle();
            }

            else
            {
                if (SaveCache)
                {
                    var texture1 = CacheManager.AddAvatarTexture(saveUrl);
                    texture1.SaveTexture(result);
                }

                if (SaveFile)
                {
                    Global.Instance.SaveAvatarImagePath(result.EncodeToPNG(), savePath);
                }
                LoadPlatformAvatarTextureHandle(result);
            }
        });

    }

    public void AddUserAvatarTexture(string userId, string avatarId, string url, bool saveCache = false, bool saveFile = false)
    {
        // Only the user fields are set; any PlatformKey and PlatformId from before stay.
        UserId = userId;
        AvatarId = avatarId;
        URL = url;
        SaveCache = saveCache;
        SaveFile = saveFile;

        // Token joins the two ids directly: "u1" and "a2" give "u1a2".
        Token = string.Format("{0}{1}", userId, avatarId);
    }

    public void AddPlatformAvatarTexture(string platformKey, string platformId, string url, bool saveCache = false, bool saveFile = false)
    {
        // UserId is left untouched, so an object that was given a user id earlier still takes the
        // user route in DoLoadAvatarTexture.
        PlatformKey = platformKey;
        PlatformId = platformId;
        URL = url;
        SaveCache = saveCache;
        SaveFile = saveFile;

        Token = string.Format("{0}{1}", platformKey, platformId);
    }

    public void DoLoadAvatarTexture(GetAvatarTextureResult callback)
    {
        _resultCallBack = callback;

        // A non-null UserId alone selects the user route.
        if (UserId != null)
        {
            LoadUserAvatarTexture();
        }

        else
        {
            LoadPlatformAvatarTexture();
        }
    }

    public void RemoveAvatarTexture()
    {
        // Only the callback is dropped. A download in flight still completes, can still cache and
        // save, and still triggers the AutoDelete removal.
        _resultCallBack = null;
    }

    void LoadUserAvatarTextureHandle(UnityEngine.Texture2D texture = null)
    {
        // "userId" is always sent, while "texture" is present only on success, so receivers have
        // to test for that key.
        var messages = new Dictionary<string, object>();
        messages["userId"] = UserId;
        if (texture != null)
        {
            messages["texture"] = texture;
        }

        if (_resultCallBack != null)
        {
            // Exceptions from the callback are logged and go no further, so that AutoDelete cleanup
            // still runs.
            try
            {
                _resultCallBack(messages);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        // Removal comes after the callback, so the receiver has already seen the result when this
        // request is dropped.
        if (AutoDelete)
        {
            ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack(this);
        }
    }

    void LoadPlatformAvatarTextureHandle(UnityEngine.Texture2D texture = null)
    {
        var messages = new Dictionary<string, object>();
        // Platform results carry "platformKey" and "platformId" instead of "userId", with
        // "texture" again only on success.
        messages["platformKey"] = PlatformKey;
        messages["platformId"] = PlatformId;
        if (texture != null)
        {
            messages["texture"] = texture;
        }

        if (_resultCallBack != null)
        {
            try
            {
                _resultCallBack(messages);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        if (AutoDelete)
        {
            ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack(this);
        }
    }

}
