/*
 * Holds the fishing scene's audio sources behind a static instance. Background music starts in
 * Start when the setting allows it. Effects play by enum name, each gated by the saved
 * sound-effects setting.
 */
using UnityEngine;

namespace  FishGame {
	public class Sound : MonoBehaviour {
		public enum soundName {
			fishbg1,
			fishbg2,
			jinbi,
			fire,
			otherFire,
			click
		}

		public static Sound instance;

		public AudioSource fishbg1;
		public AudioSource fishbg2;
		public AudioSource jinbi;
		public AudioSource fire;
		public AudioSource otherFire;
		public AudioSource click;
		// Use this for initialization

		private void Awake()  {
			// The last Sound to wake becomes the shared instance.
			instance = this;
		}

		void Start () {
			if (Setting.isBackgroundMusicOn()) {
				fishbg1.Play ();
			}
			else {
				fishbg1.Stop ();
			}
		}

		public void Play(soundName name) {
			// Only the four effect names are handled, so passing fishbg1 or fishbg2 does nothing.
			switch (name) {
			case soundName.jinbi:
				if (Setting.isSoundEffectsOn()) {
					jinbi.Play();
				}
				break;
			case soundName.fire:
				if (Setting.isSoundEffectsOn()) {
					fire.Play();
				}
				break;
			case soundName.otherFire:
				if (Setting.isSoundEffectsOn()) {
					otherFire.Play();
				}
				break;
			case soundName.click:
				if (Setting.isSoundEffectsOn()) {
					click.Play();
				}
				break;
			}
		}
	}
}
