using UnityEngine;

public class global_game_casino_switch : MonoBehaviour
{
    public static global_game_casino_switch instance;
    public string email;
    public string password;

    public Sprite user;

    public PlayerPersonalDetails playerpersonal_details;

    private void Awake()
    {
        // The last instance to wake becomes instance. DontDestroyOnLoad keeps it across scene
        // loads.
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        Debug.LogError("load global game casino switch ");
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
