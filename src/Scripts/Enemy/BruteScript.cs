using UnityEngine;

public class BruteScript : MonoBehaviour
{
    [SerializeField] private float roationSpeed = 4f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins around z at roationSpeed degrees per second, independent of frame rate.
        transform.Rotate(Vector3.forward * roationSpeed * Time.deltaTime);
    }
}
