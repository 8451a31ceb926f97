/*
 * Fills an opponent seat with a name, a user id and a profile picture, taken from a ready sprite,
 * a downloaded image URL, or no picture at all.
 */
using UnityEngine;
using UnityEngine.UI;

public class opponenet_player_scripts : MonoBehaviour
{


    public Text name_txt;
    public Image profile;
    public string userid;

    public Sprite[] crowns;
    /// <summary>
    /// Title texts picked at random for the crown label.
    /// </summary>
    public string[] positionss = new string[] { "Winner", "Changer", "Champ", "champion", "First" };
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void set_player_data(Sprite pic, string name,string userid_)
    {
         profile.sprite = pic;
         name_txt.text = name;
         userid = userid_;

        
    }
    /// <summary>
    /// Seats 0 and 3 also get a random crown sprite and title; the default of -1 skips this step.
    /// </summary>
    public void set_player_data(string pic, string name, string userid_,int i=-1)
    {
        Debug.LogError("7updown data "+ pic);
        dowbnload_and_set_profile(profile, pic);
        name_txt.text = name;
        Debug.LogError("opppenet user id = " + userid_);
        Debug.LogError(System.Convert.ToInt32(userid_));
        userid = userid_;
        if(i==0 || i==3)
        {
            Debug.LogError("crowns Length  = "+ crowns.Length);
            // Needs child objects named crown and crown/Image/Text under this seat.
            transform.Find("crown").GetComponent<Image>().sprite = crowns[Random.Range(0, crowns.Length-1)];
            transform.Find("crown/Image/Text").GetComponent<Text>().text = positionss[Random.Range(0, positionss.Length-1)];


        }

    }

    public void dowbnload_and_set_profile(Image img, string imageurl)
    {
        // The sprite is set later, when the download callback runs, so the seat keeps its old
        // picture until then.
        WebServices.instance.DownloadImage_banner(imageurl, "facebook", (downloadedSprite, imageName) =>
        {
            // Callback: This will be called with the downloaded Sprite

            // Set the downloaded Sprite to the Image component
            img.sprite = downloadedSprite;
        });
    }
    /// <summary>
    /// Leaves the profile image unchanged.
    /// </summary>
    public void set_player_data(string name, string userid_)
    {
        name_txt.text = name;
        userid = userid_;

       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
