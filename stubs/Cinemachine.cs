// Plain stand-in for Unity's Cinemachine package (Cinemachine), written from what this project calls:
// a virtual camera keeps its noise settings; nothing is filmed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        Dictionary<Type, object> parts = new Dictionary<Type, object>();

        public T GetCinemachineComponent<T>() where T : new()
        {
            if (!parts.TryGetValue(typeof(T), out object part))
            {
                part = new T();
                parts[typeof(T)] = part;
            }
            return (T)part;
        }
    }

    public class CinemachineBasicMultiChannelPerlin
    {
        public float m_AmplitudeGain;
    }
}
