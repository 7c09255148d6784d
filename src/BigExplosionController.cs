/*
 * Finds the objects named expFlame and expSmoke at Start, adds to its age every frame, and
 * destroys its own GameObject once both are gone.
 */
using UnityEngine;

public class BigExplosionController : MonoBehaviour
{
    public float lifeTime = 1.0f;

    public float age;
    public GameObject flame;
    public GameObject smoke;

    public Exploder exploder;
    
    void Start()
    {
        flame = GameObject.Find("expFlame");
        smoke = GameObject.Find("expSmoke");
    }

    void Update()
    {
        age += Time.deltaTime;

        if (flame == null  && smoke == null)
        {
            Destroy(gameObject); // Destroy ourselves
        }
    }

}
