using UnityEngine;

public class global_all_scene_manager : MonoBehaviour
{
    public GameObject[] assetsbundlelistgameobject=new GameObject[12];

    public static global_all_scene_manager instance;

    public bool isfirsttimeopen;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The first instance survives scene loads. Any later copy destroys its whole GameObject, not
    /// just this component.
    /// </summary>
    private void Awake()
    {
        if (instance==null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
