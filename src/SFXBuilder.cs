/*
 * Loads named clips from the sfx resource folder into two static arrays and plays one at a
 * position. Playing instantiates a prefab with an AudioSource and gives it the clip chosen by
 * index or by name. loadSFX must run before either placeSFX overload, and each call replaces the
 * earlier set.
 */
using UnityEngine; 

public class SFXBuilder : MonoBehaviour
{
	private static AudioClip[] sfx;
	private static string[]	sfxStringNames;

	public static void loadSFX (string[] sounds) {
		sfx = new AudioClip[sounds.Length];
		sfxStringNames = new string[sounds.Length];
		for (int i = 0; i < sounds.Length; i++) {
			string s = sounds[i];
			sfx[i] = (AudioClip) Resources.Load ("sfx/" + s);
			sfxStringNames[i] = s;
		}
	}

	

	/// <summary>
	/// clip indexes the array from loadSFX, in the order of the names passed to it.
	/// </summary>
	public static void placeSFX 
	( int clip, Vector3 position, Transform prefab ) {
		Transform sfxObject = (Transform)Instantiate(prefab);
		AudioSource source = ( AudioSource ) sfxObject.GetComponent( "AudioSource" );
		source.clip = sfx[clip];
		Debug.Log("Audio clip: "+source.clip+" from "+sfx[clip]);
		sfxObject.localPosition = position;
		source.Play();
		source.maxDistance = 10f;
		source.rolloffMode = AudioRolloffMode.Linear;
		Debug.Log(source.isPlaying); 
	}

	public static void placeSFX
	( string clip, Vector3 position, Transform prefab ) {
		GameObject sfxParent = GameObject.Find ("AudioParent");
		Transform sfxObject = (Transform)Instantiate(prefab);
		AudioSource source = ( AudioSource ) sfxObject.GetComponent( "AudioSource" );
		// Names match ignoring case, and the first match wins.
		for (int i = 0; i < sfxStringNames.Length; i++) {
			if(clip.Equals(sfxStringNames[i], System.StringComparison.OrdinalIgnoreCase)) {
				source.clip = sfx[i];
				break;
			}
		}
		// No match and no clip already on the prefab means the new object is destroyed at once and
		// nothing plays.
		if(source.clip == null) {
			DestroyImmediate(sfxObject.gameObject);
			return;
		}
		sfxObject.localPosition = position;
		source.Play();
		source.maxDistance = 10f;
		source.rolloffMode = AudioRolloffMode.Linear;
	}
}
