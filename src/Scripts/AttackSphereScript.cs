using UnityEngine;

/// <summary>
/// Update is empty, so this component does nothing per frame.
/// </summary>
public class AttackSphereScript : MonoBehaviour
{
    private PlayerController playerCtrl;

    private GameObject attackSphere;

    // Start is called before the first frame update
    void Start()
    {
        attackSphere = GetComponent<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
