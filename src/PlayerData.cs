using UnityEngine;

/// <summary>
/// One seat's player: id, name, the avatar chosen for a private table and the downloaded photo.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int userId;
    public string userName;
    public int privateAvtarIndex;
    public Texture2D profileTexture;
}
