// Stand-in for the ad / analytics / sign-in SDK layer: the cross-promotion video player used by the staff test
// panel (onTest). There are no videos here, so it only logs.
using UnityEngine;

namespace GameCenter.Video
{
    public class PlayerController
    {
        public static readonly PlayerController Instance = new PlayerController();

        public void Play()
        {
            Debug.Log("Cross-promo video: play");
        }

        public void StopPlay()
        {
            Debug.Log("Cross-promo video: stop");
        }
    }
}
