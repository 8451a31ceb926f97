using UnityEngine;

/// <summary>
/// Its fields are set in the Inspector; no code in this class reads them.
/// </summary>
public class GirlAnimation : MonoBehaviour
{
    public int state;
    public Animator girlAnimation;
    
    private void girlTriggersHerself()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
