// Stand-in for the NativeGallery plug-in (pick an image from the device gallery). Not the plug-in's
// code; only what src/ calls. There is no gallery here: a pick gives at once the image file that the
// setting GALLERY_IMAGE names (the picture the player picks), or, when it names none, ends as if the player
// closed the picker (the callback gets a null path). LoadImageAtPath reads a PNG/JPEG file from disk.
using System.IO;
using UnityEngine;

public static partial class NativeGallery
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

    public delegate void MediaPickCallback(string path);

    public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*")
    {
        string picked = System.Environment.GetEnvironmentVariable("GALLERY_IMAGE");
        callback?.Invoke(string.IsNullOrEmpty(picked) ? null : picked);
        return Permission.Granted;
    }

    public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true, bool generateMipmaps = true, bool linearColorSpace = false)
    {
        if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath)) return null;
        Texture2D texture = new Texture2D(2, 2);
        if (!texture.LoadImage(File.ReadAllBytes(imagePath))) return null;
        texture.name = Path.GetFileNameWithoutExtension(imagePath);
        return texture;
    }
}

namespace NativeGalleryNamespace
{
    // The plug-in keeps its platform callbacks in this namespace; src/ only names the namespace.
    public partial class NGMediaReceiveCallbackAndroid
    {
    }
}
