/*
 * Shows a live WebCamTexture in a RawImage and takes still frames from it. StartCamera and
 * ToggleCamera create and play a texture for the device at CameraIndex, TakePic copies the current
 * frame into a new Texture2D, and StopCamera halts the feed. The static instance is set in Start
 * and cleared in OnDestroy, so callers check it for null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    public class WebCamera : MonoBehaviour
    {
        public RawImage rawimage;
        private WebCamTexture webcamTexture;

        /// <summary>
        /// Index into WebCamTexture.devices; ToggleCamera wraps it back to 0 after the last device.
        /// </summary>
        public int CameraIndex;

        public static WebCamera instance;
       

        private void OnDestroy()
        {
            StopCamera();
            instance = null;
            rawimage = null;
            webcamTexture = null;
        }

        void Start()
        {
            instance = this;
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.L))
            {
                webcamTexture.Stop();
            }
        }

        /// <summary>
        /// Returns with nothing started when no camera device exists; CameraIndex must be within
        /// the device list.
        /// </summary>
        public void StartCamera()
        {
            WebCamDevice[] devices = WebCamTexture.devices;

            if (devices.Length == 0)
            {
                return;
            }

            string deviceName = devices[CameraIndex].name;
            webcamTexture = new WebCamTexture(deviceName);
            rawimage.texture = webcamTexture;
            rawimage.material.mainTexture = webcamTexture;
            webcamTexture.Play();
        }

        public void ToggleCamera()
        {
            WebCamDevice[] devices = WebCamTexture.devices;

            if (devices.Length == 0)
            {
                return;
            }

            // For example, with two devices index 1 becomes 2, which exceeds 1 and wraps to 0.
            CameraIndex++;
            if (CameraIndex > (devices.Length - 1))
            {
                CameraIndex = 0;
            }
            // The previous texture is stopped and destroyed before a new one replaces it.
            if (webcamTexture != null) { webcamTexture.Stop(); Destroy(webcamTexture); }
            string deviceName = devices[CameraIndex].name;
            webcamTexture = new WebCamTexture(deviceName);
            rawimage.texture = webcamTexture;
            rawimage.material.mainTexture = webcamTexture;
            webcamTexture.Play();
        }

        public void TakePic(out Texture2D tex)
        {
            tex = null;

            SaveImage(out tex);
        }

        public void StopCamera()
        {
            if (webcamTexture != null) webcamTexture.Stop();
        }

        private void SaveImage(out Texture2D tex)
        {
            if (rawimage == null)
            {
                tex = null;
                return;
            }

            // The size comes from the RawImage texture, which StartCamera set to the webcam
            // texture, so it matches the pixel array returned by GetPixels.
            Texture2D photo = new Texture2D(rawimage.texture.width, rawimage.texture.height, TextureFormat.ARGB32, false);
            photo.SetPixels(webcamTexture.GetPixels());
            photo.Apply();

            tex = photo;

            photo.EncodeToPNG();
        }
    }
}
