using UnityEngine;

namespace fruit_dagger
{
	/// <summary>
	/// Component with one private AudioSource reference; its Start performs no work.
	/// </summary>
	public class ApplyVolumeSettings : MonoBehaviour {

		AudioSource AS;

		// Use this for initialization
		void Start () {
			
		}
	}
}
