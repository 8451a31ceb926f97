/// <summary>
/// SetPlayerprogressData payload: playerProgress is the progress serialized as JSON text.
/// </summary>
[System.Serializable]
public class SetPlayerProgressRequestData
{
    public string userId;
    public string playerProgress;
}
