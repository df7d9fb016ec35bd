/*
 * Plays the game's one-off effects: each method starts a particle system or animator state and,
 * unless GameGlobalVar.s_GameMute is set, a one-shot clip through the shared soundSfx source.
 * Methods taking show start or hide their effect, and only show true plays sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class VfxPanel : MonoBehaviour {

	public ParticleSystem heliCopterVfx;
	public ParticleSystem MuzzleFlashVfx;
	public ParticleSystem FenceSparkVfx;
	public ParticleSystem TyreTrailsVfx;
    public AudioSource soundSfx;
    public AudioClip ScreenCrackClip;
    public AudioClip doorClip;
    public AudioClip carClip;
    public AudioClip gunClip;
    public AudioClip helicopterClip;
    public AudioClip cageClip;
    public AudioClip levelLossClip;
    public GameObject ScreenCrakVfx;
	public GameObject DoorAnimationSetUp;
	public GameObject DoorLockImage;

	public void PlayHelicopterVF()
	{
        if (!GameGlobalVar.s_GameMute)
            soundSfx.PlayOneShot(helicopterClip);

        heliCopterVfx.Play();
	}

	public void PlayTyreTrails(bool show)
	{
        if (show)
        {
            if (!GameGlobalVar.s_GameMute)
                soundSfx.PlayOneShot(carClip);

            TyreTrailsVfx.Play();
        }
        else
            TyreTrailsVfx.Stop();
	}

	public void PlayMuzzleFlashVfx()
	{
		MuzzleFlashVfx.Play();
        if (!GameGlobalVar.s_GameMute)
            soundSfx.PlayOneShot(gunClip);
    }

	public void PlayFenceSparkVfx()
	{
        if (!GameGlobalVar.s_GameMute)
            soundSfx.PlayOneShot(cageClip);

        FenceSparkVfx.Play();
	}
    public void PlayGameLossVfx(bool show)
    {
        ScreenCrakVfx.SetActive(show);
        // Nested checks: the loss clip needs both show and an unmuted game, while the crack object
        // is toggled either way.
        if(show)
        if (!GameGlobalVar.s_GameMute)
            soundSfx.PlayOneShot(levelLossClip);
    }
	public void Doorlock(bool show)
	{
		// Hiding the lock only deactivates the image; no animation or sound is stopped.
		DoorLockImage.SetActive (show);
        if (show)
        {
            DoorLockImage.GetComponent<Animator>().Play("LockAnimation");
            if (!GameGlobalVar.s_GameMute)
                soundSfx.PlayOneShot(doorClip);
        }
	}

	public void DoorFallingAnim(bool show)
	{
		// When show is true the object is activated first so its Animator is active when
		// DoorFalling is played; when false it is deactivated before StopPlayback.
		DoorAnimationSetUp.SetActive (show);
        if (show)
        if (!GameGlobalVar.s_GameMute)
            soundSfx.PlayOneShot(doorClip);

        if (show == true) 
		{
			DoorAnimationSetUp.GetComponent<Animator> ().Play ("DoorFalling");
		}
		else
		{
			DoorAnimationSetUp.GetComponent<Animator> ().StopPlayback ();
		}

	}
   
}
