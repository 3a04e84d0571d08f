/*
 * Plays the game's sound effects through one shared AudioSource, reached from anywhere via static
 * methods that pair each clip with its inspector volume.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour {
	public AudioClip	itsStartClip;
	public float		itsStartVolume;
	public AudioClip	itsHitClip;
	public float		itsHitVolume;
	public AudioClip	itsFailClip;
	public float		itsFailVolume;
	public AudioClip	itsClearClip;
	public float		itsClearVolume;
	public AudioClip	itsDeadendClip;
	public float		itsDeadendVolume;
	
	private static AudioClipPlayer itsPlayerInstance;
	private static AudioSource itsAudio;

	
	/// <summary>
	/// The static fields point at whichever instance woke last, so every Play method needs this
	/// Awake to have run first.
	/// </summary>
	private void Awake() {
		itsPlayerInstance = this;
		itsAudio = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// PlayOneShot lets the one source layer several clips, so a hit sound and a later end sound
	/// can overlap.
	/// </summary>
	public static void PlayStart() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsStartClip, itsPlayerInstance.itsStartVolume);
	}
	
	public static void PlayHit() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsHitClip, itsPlayerInstance.itsHitVolume);
	}
	
	public static void PlayFail() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsFailClip, itsPlayerInstance.itsFailVolume);
	}
	
	public static void PlayClear() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsClearClip, itsPlayerInstance.itsClearVolume);
	}
	
	public static void PlayDeadend() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsDeadendClip, itsPlayerInstance.itsDeadendVolume);
	}	
}
