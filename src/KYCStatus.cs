/// <summary>
/// The player's KYC record as GetKycDetails returns it; every value is kept as the server's text.
/// </summary>
[System.Serializable]
public class KYCStatus
{
    public string adharNumber;
    public string adharStatus;
    public string panNumber;
    public string panStatus;
    public string bankAcNumber;
    public string bankAcName;
    public string bankIfsc;
    public string bankName;
    public string bankCity;
    public string isBankVerified;
    public string isKycVerified;
}
