// Stand-in for ImageCropper: the crop screen. There is no user to crop here: Show answers at once with the whole
// image, uncropped, as a confirmed crop of the full selection.
using UnityEngine;

public class ImageCropper : MonoBehaviour
{
    public delegate void ImageCropResult(bool result, Texture originalImage, Texture2D croppedImage);
    public delegate void ImageResizePolicy(ref int width, ref int height);

    public class Settings
    {
        public bool ovalSelection;
        public bool autoZoomEnabled = true;
        public Color imageBackground = Color.black;
        public float selectionMinAspectRatio;
        public float selectionMaxAspectRatio;
        public bool markTextureNonReadable = true;
    }

    static ImageCropper instance;
    public static ImageCropper Instance
    {
        get
        {
            if (instance == null) instance = new GameObject("ImageCropper").AddComponent<ImageCropper>();
            return instance;
        }
    }

    /// <summary>
    /// The settings argument is ignored in this stub, so oval selection, aspect-ratio limits and
    /// markTextureNonReadable have no effect, unlike the real cropper, which applies them to the
    /// crop it returns.
    /// </summary>
    public void Show(Texture image, ImageCropResult onCrop, Settings settings = null, ImageResizePolicy croppedImageResizePolicy = null)
    {
        if (image == null) { onCrop?.Invoke(false, null, null); return; }
        int width = image.width, height = image.height;
        croppedImageResizePolicy?.Invoke(ref width, ref height);
        var cropped = image as Texture2D ?? new Texture2D(width, height);
        if (cropped.width != width || cropped.height != height)
        {
            var resized = new Texture2D(width, height);
            if (cropped.encoded != null) resized.LoadImage(cropped.encoded);
            cropped = resized;
        }
        onCrop?.Invoke(true, image, cropped);
    }
}
