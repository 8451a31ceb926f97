/*
 * Shows a live device camera feed on a RawImage and can take a snapshot of it. Start runs a
 * coroutine that, once camera permission is granted, starts the device at CameraIndex.
 * ToggleCamera cycles to the next device, TakePic copies the current frame, and the L key or
 * OnDestroy stops the feed. The last instance to wake is exposed through instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Android;
public class WebCamera : MonoBehaviour {

    public RawImage rawimage;
    WebCamTexture webcamTexture;
    /// <summary>
    /// This is an index into WebCamTexture.devices. StartCamera uses it as is, and ToggleCamera
    /// wraps it.
    /// </summary>
    public int CameraIndex = 0;
    public Quaternion baseRotation;
    public static WebCamera instance;
    GameObject dialog = null;
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Stops the device before dropping the references, so the camera does not keep running.
    /// </summary>
    private void OnDestroy()
    {
        StopCamera();
        instance = null;
        rawimage = null;
        webcamTexture = null;
    }
    /// <summary>
    /// The snapshot is sized from rawimage.texture, which StartCamera and ToggleCamera set to the
    /// webcam texture, so the pixel counts match. tex is null if any reference is missing.
    /// </summary>
    void SaveImage(out Texture2D tex)
    {
        if (rawimage == null || rawimage.texture == null || webcamTexture == null)
        {
            tex = null;
            return;
        }
        Texture2D snap = new Texture2D(rawimage.texture.width, rawimage.texture.height, TextureFormat.ARGB32, false);
        snap.SetPixels(webcamTexture.GetPixels());
        snap.Apply();
        tex = snap;
        var bytes = snap.EncodeToPNG();
    }

    private void OnGUI()
    {

    }

    void Start()
    {
        StartCoroutine(startcamear());
    }
    /// <summary>
    /// Waits three seconds, asks for camera permission, waits until it is granted, then starts the
    /// camera.
    /// </summary>
    public IEnumerator startcamear()
    {


        yield return new WaitForSeconds(3f);
            Permission.RequestUserPermission(Permission.Camera);
         // If permission is never granted, this wait never ends and the camera never starts.
         yield return new WaitUntil(() => Permission.HasUserAuthorizedPermission(Permission.Camera));
           StartCamera();
    }

    public void StartCamera()
    {
        Debug.LogError("Start Camera Calling ");
        WebCamDevice[] devices = WebCamTexture.devices;
        if (devices.Length == 0)
        {
            return;
        }
        String frontcamera = (devices[CameraIndex].name);
        webcamTexture = new WebCamTexture(frontcamera);
        rawimage.texture = webcamTexture;
        rawimage.material.mainTexture = webcamTexture;
        webcamTexture.Play();
        rawimage.transform.localEulerAngles = new Vector3(0, 0, -1f);
    }


    public void StopCamera()
    {
        if (webcamTexture != null)
        {
            webcamTexture.Stop();
        }
    }

    public void TakePic(out Texture2D tex)
    {
        SaveImage(out tex);
    }

    public void ToggleCamera()
    {
        WebCamDevice[] devices = WebCamTexture.devices;
        if (devices.Length == 0)
        {
            return;
        }
        // With two devices, index 1 steps to 2, which is past the end, so it wraps to 0.
        CameraIndex += 1;
        if (CameraIndex > (devices.Length - 1))
            CameraIndex = 0;
        String frontcamera = (devices[CameraIndex].name);
        Debug.LogError("cameras selected = " + frontcamera);
        // The old texture is stopped before a new one opens the other device.
        StopCamera();
        webcamTexture = new WebCamTexture(frontcamera);
        rawimage.texture = webcamTexture;
        rawimage.material.mainTexture = webcamTexture;
        webcamTexture.Play();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            if (webcamTexture != null)
            {
                webcamTexture.Stop();
            }
        }
    }
}
