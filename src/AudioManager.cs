using UnityEngine;

public enum AUDIO_CLIP
{
    GAME_MODE_POP_UP,
    EXPLODE_ONE,
    DROP_SOUND,
    CREATE_BLOCK_SOUND
}

public class AudioManager : MonoBehaviour
{
    public AudioSource audioSource;
    /// <summary>
    /// One clip per AUDIO_CLIP value, in the enum's order.
    /// </summary>
    public AudioClip[] clips;

    public void PlaySound(AUDIO_CLIP clip)
    {
        audioSource.PlayOneShot(clips[(int)clip]);
    }
}
