using UnityEngine;

namespace TCore
{
	/// <summary>
	/// The game's sounds, through two AudioSources on one object kept across scene loads: one plays
	/// each effect once, the other loops the home music. The settings popup turns either off by
	/// storing 1 in its preference.
	/// </summary>
	public class SoundManager
	{
		static AudioSource effects, music;

		static AudioSource Source(bool forMusic)
		{
			if(effects == null) {
				GameObject obj = new GameObject(EncryptManager.getInstance().decode("GgEdDVV+KAAJBFRB"));
				Object.DontDestroyOnLoad(obj);
				effects = obj.AddComponent<AudioSource>();
				music = obj.AddComponent<AudioSource>();
			}
			return forMusic ? music : effects;
		}

		static void Play(string clipName)
		{
			if(PlayerPrefs.GetInt(EncryptManager.getInstance().decode("GgEdDVVlKAIdBg==")) != 1) {
				Source(false).PlayOneShot(Resources.Load<AudioClip>(clipName));
			}
		}

		/// <summary>
		/// Starts the home music unless the music preference holds 1, and stops it when it does, so a
		/// toggle in the settings takes effect at once.
		/// </summary>
		public static void PlayHomeBG()
		{
			AudioSource source = Source(true);
			if(PlayerPrefs.GetInt(EncryptManager.getInstance().decode("BBsbClJlKAIdBg==")) == 1) {
				source.Stop();
			} else if(!source.isPlaying) {
				source.clip = Resources.Load<AudioClip>(EncryptManager.getInstance().decode("AQEFBnN0"));
				source.loop = true;
				source.Play();
			}
		}

		public static void Pause()
		{
			Source(true).Pause();
		}

		public static void PlayClickButton()
		{
			Play(EncryptManager.getInstance().decode("GQIJGnJfIA0DIURHPQEG"));
		}

		public static void Sound1Up()
		{
			Play(EncryptManager.getInstance().decode("GgEdDVUCHB4="));
		}

		public static void Coin()
		{
			Play(EncryptManager.getInstance().decode("CgEBDQ=="));
		}

		public static void Brick_Break()
		{
			Play(EncryptManager.getInstance().decode("CxwBAFpsCxwNAlo="));
		}

		public static void Not_Trigger_Brick()
		{
			Play(EncryptManager.getInstance().decode("BwEcPGVBIAkPBkNsCxwBAFo="));
		}

		public static void ItemShow()
		{
			Play(EncryptManager.getInstance().decode("ABoNDmJbJhk="));
		}

		public static void EnemyDie()
		{
			Play(EncryptManager.getInstance().decode("DAANDkh3IAs="));
		}

		public static void EnemyFly_Die()
		{
			Play(EncryptManager.getInstance().decode("DAANDkh1JRc3J1hW"));
		}

		public static void EnemyShoot()
		{
			Play(EncryptManager.getInstance().decode("DAANDkhgIQEHFw=="));
		}

		public static void ToSupper()
		{
			Play(EncryptManager.getInstance().decode("HQE7FkFDLBw="));
		}

		public static void Trigger_Item()
		{
			Play(EncryptManager.getInstance().decode("HRwBBFZWOzEhF1Re"));
		}

		public static void KeoCo()
		{
			Play(EncryptManager.getInstance().decode("AgsHIF4="));
		}

		public static void ToSmall()
		{
			Play(EncryptManager.getInstance().decode("HQE7DlBfJQ=="));
		}

		public static void BigJump()
		{
			Play(EncryptManager.getInstance().decode("CwcPKUReOQ=="));
		}

		public static void Jump()
		{
			Play(EncryptManager.getInstance().decode("AxsFEw=="));
		}

		public static void PlayerShoot()
		{
			Play(EncryptManager.getInstance().decode("GQIJGlRBGgYHDEU="));
		}

		public static void GameOver()
		{
			Play(EncryptManager.getInstance().decode("Dg8FBn5FLBw="));
		}

		public static void PlayerDie()
		{
			Play(EncryptManager.getInstance().decode("GQIJGlRBDQcN"));
		}
	}
}
