/*
 * Shakes a Cinemachine virtual camera when the player is hurt at health 2, 1 or 0, by raising the
 * Perlin noise amplitude and starting a timer. Update counts the timer down and calls StopShake
 * when it runs out. BossScript also calls ShakeCamera and StopShake directly, so these two methods
 * are the shared entry points.
 */
using UnityEngine;
using Cinemachine;

public class CameraShakeScript : MonoBehaviour
{
    private float shakeIntensity = 3f;
    private float shakeTime = 0.25f;
    private CinemachineVirtualCamera cinMachine;
    private float timer;
    private CinemachineBasicMultiChannelPerlin _cinePerlin;

    public PlayerHealth playerHealth;

    void Awake()
    {
        cinMachine = GetComponent<CinemachineVirtualCamera>();
    }

    // Start is called before the first frame update
    public void Start()
    {
        StopShake();
    }

    /// <summary>
    /// Each call resets the timer to the full shakeTime, so repeated calls extend the shake rather
    /// than stacking it.
    /// </summary>
    public void ShakeCamera()
    {
        CinemachineBasicMultiChannelPerlin cinePerlin = cinMachine.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        cinePerlin.m_AmplitudeGain = shakeIntensity;
        timer = shakeTime;
    }

    public void StopShake()
    {
        CinemachineBasicMultiChannelPerlin cinePerlin = cinMachine.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        cinePerlin.m_AmplitudeGain = 0f;
        timer = 0f;
    }
    
    void Update()
    {
        // While isHurt stays true at one of these health values, ShakeCamera runs every frame and
        // keeps resetting the timer, so the shake lasts until 0.25 s after isHurt clears.
        if (playerHealth.health == 2 && playerHealth.isHurt == true)
        {
            ShakeCamera();
        }

        if (playerHealth.health == 1 && playerHealth.isHurt == true)
        {
            ShakeCamera();
        }

        if (playerHealth.health == 0 && playerHealth.isHurt == true)
        {         
            ShakeCamera();
        }

        // Example: after one call the timer is 0.25; at 60 fps it falls by about 0.0167 per frame
        // and reaches zero after about 15 frames, which resets the amplitude to 0.
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            if (timer <= 0f)
            {
                StopShake();
            }
            
        }
    }
}
