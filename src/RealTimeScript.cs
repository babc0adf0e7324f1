using System.Collections;

using UnityEngine;

public class RealTimeScript : MonoBehaviour
{
 
    //This script is used to delay sound transition dynamics based on realtime


    public static class CoroutineUtilities
    {
        public static IEnumerator WaitForRealTime(float delay)
        {
            while (true)
            {
                // realtimeSinceStartup ignores Time.timeScale, so the wait still ends while the
                // game is paused. A delay of zero or less ends without waiting a frame.
                float pauseEndTime = Time.realtimeSinceStartup + delay;
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
                break;
            }
        }
    }

}
