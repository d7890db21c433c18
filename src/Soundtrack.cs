using UnityEngine;

public class Soundtrack : MonoBehaviour
{
    public static Soundtrack instance;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the first instance across scene loads. Later copies destroy themselves.
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
