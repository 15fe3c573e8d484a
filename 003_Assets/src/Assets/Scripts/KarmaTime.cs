/*
 * Keeps a static scenario clock that can be sped up, slowed or paused, separate from Unity's own
 * time. Changing TimeScale or IsPaused raises OnTimeScaleChanged with the effective scale, 0 while
 * paused, and the component forwards that to DOTween. Each Update scales the frame delta and, when
 * not paused and not a spectator, advances Time and ScenarioPercentage. The state is static, so it
 * outlives any one component.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Scripts
{
    public class KarmaTime : MonoBehaviour
    {
        public static event Action<float> OnTimeScaleChanged;

        private static bool m_isPaused;
        private static float m_timeScale;

        public static bool IsPaused
        {
            get { return m_isPaused; }
            set
            {
                if (value != m_isPaused)
                {
                    m_isPaused = value;
                    OnTimeScaleChanged?.Invoke(ExecutingTimeScale);
                }
            }
        }

        public static float TimeScale
        {
            get { return m_timeScale; }
            set
            {
                // Clamps to 0.2..2, so 5 becomes 2 and 0 becomes 0.2; use IsPaused to stop time.
                value = Mathf.Clamp(value, .2f, 2f);
                if (value != m_timeScale)
                {
                    m_timeScale = value;
                    OnTimeScaleChanged?.Invoke(ExecutingTimeScale);
                }
            }
        }

        public static float ExecutingTimeScale
        {
            get
            {
                if (m_isPaused)
                    return 0;
                return m_timeScale;
            }
        }

        public static float Time { get; set; }
        public static float DeltaTime { get; private set; }

        public static float ScenarioLength { get; set; }
        public static float ScenarioPercentage { get; set; }

        private void Awake()
        {
            // Subscribes before setting values, so the resets below already reach DOTween.
            OnTimeScaleChanged += TimeScaleChanged;
            Time = 0;
            TimeScale = 1;
            IsPaused = true;
            ScenarioPercentage = 0;
        }

        private void Update()
        {
            // While paused the delta stays tiny but nonzero: 0.016 * 0.0001 * 1 = 0.0000016.
            DeltaTime = UnityEngine.Time.deltaTime * (m_isPaused ? .0001f : 1) * TimeScale;

            if (KarmaNetwork.IsSpectator)
                return;

            if (!m_isPaused)
            {
                Time += DeltaTime;
                // When ScenarioLength is 0, float division yields Infinity, or NaN when Time is
                // also 0.
                ScenarioPercentage = Time / ScenarioLength;
            }
        }

        private void TimeScaleChanged(float timeScale)
        {
            DOTween.timeScale = timeScale;
        }

        private void OnDestroy()
        {
            TimeScale = 1;
            IsPaused = false;
            // Unsubscribes last, so the reset above still restores DOTween's time scale.
            OnTimeScaleChanged -= TimeScaleChanged;
        }
    }
}
