using UnityEngine.SceneManagement;
using UnityEngine;

public class GameEnd : MonoBehaviour
{
    /// <summary>
    /// OnCollisionEnter is the 3D callback, so it needs 3D colliders and a Rigidbody.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Levelend")
        {
            SceneManager.LoadScene("Level 1");
        }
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
