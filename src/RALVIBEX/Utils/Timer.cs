/*
 * Tracks frame time for a stopwatch and a countdown together: StartStopTimer zeroes the elapsed
 * time and switches both modes, then each Update adds Time.deltaTime and, in countdown mode,
 * subtracts the total from maxTimeinSecs.
 */
using UnityEngine;


namespace RALVIBEX.Utils
{
    /// <summary>
    /// Unity Timer script
    /// </summary>
    public class Timer : MonoBehaviour
    {
        public double resultTime { get; private set; }
        [System.NonSerialized]
        public int maxTimeinSecs; // Will Required to call only on down timer
        public float accumulatedTime { get; private set; }
        public bool isRunning { get; set; }
        public bool isDownTimerRunning { get; private set; }

        public void StartStopTimer(bool startTimer)
        {
            accumulatedTime = 0.0f;
            isRunning = startTimer;
            isDownTimerRunning = startTimer;
            if(!startTimer)
                maxTimeinSecs = 0;
        }

        void Update()
        {
            if (isRunning)
                {
                accumulatedTime += Time.deltaTime;
                if (isDownTimerRunning)
                    {
                    resultTime = maxTimeinSecs - accumulatedTime;
                }

                // With maxTimeinSecs 10 and 10.02 s elapsed, -0.02 clamps to 0 and the countdown
                // ends, while isRunning keeps the elapsed time growing.
                if (resultTime <= 0)
                    {
                    resultTime = 0;
                    isDownTimerRunning = false;
                }
            }
        }
    }
}
