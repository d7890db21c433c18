using UnityEngine;

public class ParticleTest : MonoBehaviour
{
    public ParticleSystem particleSystemTest;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Plays the particle system on every left click, anywhere on the screen.
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Particles activated");
            particleSystemTest.Play();
        }
    }
}
