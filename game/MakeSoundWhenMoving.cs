/*
 * Plays this object's AudioSource at most once every footstepSoundDelay seconds of real time, and
 * only while the BoxWalker on the same object reports movement.
 */
using UnityEngine;

public class MakeSoundWhenMoving : MonoBehaviour
{
    public float footstepSoundDelay;
    float lastUpdateTime;
    BoxWalker walker;

    void Start()
    {
        lastUpdateTime = Time.realtimeSinceStartup;
        walker = GetComponent<BoxWalker>();
    }

    void Update()
    {
        if (walker != null && walker.IsMoving && Time.realtimeSinceStartup > this.footstepSoundDelay + lastUpdateTime)
        {
            lastUpdateTime = Time.realtimeSinceStartup;
            this.audio.Play();
        }
    }
}
