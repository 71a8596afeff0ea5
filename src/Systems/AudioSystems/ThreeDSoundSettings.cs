/*
 * Serializable group of 3D sound values, edited inline inside an AudioableData, that
 * StaticAudioSource copies onto an AudioSource's doppler level, spread, rolloff mode and min and
 * max distance. The distance curve applies only when the rolloff mode is Custom.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.AudioSystems
{
    [Serializable]
    public class ThreeDSoundSettings
    {
        [SerializeField] private float dopplerLevel;
        [SerializeField] private float spread;
        [SerializeField] private AudioRolloffMode volumeRolloff;
        [SerializeField] private float distanceMin;
        [SerializeField] private float distanceMax;
        [SerializeField] private AnimationCurve distanceCurve;

        public float DopplerLevel => dopplerLevel;

        public float Spread => spread;

        public AudioRolloffMode VolumeRolloff => volumeRolloff;

        public float DistanceMin => distanceMin;

        public float DistanceMax => distanceMax;

        public AnimationCurve DistanceCurve => distanceCurve;
    }
}
