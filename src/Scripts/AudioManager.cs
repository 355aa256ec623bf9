using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add an AudioSource, so the GetComponent call in Awake always finds
/// one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public AudioClip[] soundSFX;
    public AudioClip[] bgSFX;

    private AudioSource audi;

    private void Awake()
    {
        audi = GetComponent<AudioSource>();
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
