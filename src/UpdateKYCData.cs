/// <summary>
/// Bank details sent with SetKycDetails; field names are the keys the server reads.
/// </summary>
[System.Serializable]
public class UpdateKYCData
{
    public string userId;
    public string mobile;
    public string accno;
    public string accHolderName;
    public string ifsc;
    public string bankName;
    public string bankCity;
}
