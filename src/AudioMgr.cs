/*
 * Wraps an XACT audio engine, wave bank and sound bank behind volume, fade and cue-playing calls
 * that do nothing when audio could not start. Initialize must run before any cue can play. Until
 * then, and after a NoAudioHardwareException, the engine and banks stay null and the play calls
 * return quietly. Update is called each frame with elapsed seconds: it advances the cooldown
 * timers that throttle repeated hit and blood cues, steps the gameplay and menu category fades,
 * and pumps the engine. Music is tracked as a single cue that is replaced, never layered.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
	public class AudioMgr
	{
		/// <summary>
		/// Setting the volume before Initialize only stores it; Initialize later applies the stored
		/// value to the Music category.
		/// </summary>
		public float MusicVolume
		{
			get
			{
				return m_fMusicVolume;
			}
			set
			{
				m_fMusicVolume = value;
				if (m_AudioEngine != null)
					m_MusicCategory.SetVolume(m_fMusicVolume);
			}
		}
		
		/// <summary>
		/// One value drives both the Gameplay and Menus categories; while a fade runs, Update
		/// multiplies it by that category's fade factor.
		/// </summary>
		public float EffectsVolume
		{
			get
			{
				return m_fEffectsVolume;
			}
			set
			{
				m_fEffectsVolume = value;
				
				if (m_AudioEngine != null)
				{
					m_GameCategory.SetVolume(m_fEffectsVolume);
					m_MenuCategory.SetVolume(m_fEffectsVolume);
				}
			}
		}
		
		public AudioMgr()
		{
			m_AudioListener = new AudioListener();
		}

		protected AudioEngine m_AudioEngine;
		protected WaveBank m_WaveBank;
		protected SoundBank m_SoundBank;
		protected AudioListener m_AudioListener;
		protected AudioCategory m_GameCategory;
		protected AudioCategory m_MenuCategory;
		protected AudioCategory m_MusicCategory;

		/// <summary>
		/// Only NoAudioHardwareException is caught. It leaves the engine null, so the volume
		/// setters and Update skip category work. The talk cue lists also stay null, so the talk
		/// methods return early.
		/// </summary>
		public void Initialize(string dataFileXGS, string waveBank, string soundBank)
		{
			// Creates an XACT audio engine.
			try
			{
				m_AudioEngine = new AudioEngine(dataFileXGS);
				m_WaveBank = new WaveBank(m_AudioEngine, waveBank);
				if (m_WaveBank != null)
				{
					m_SoundBank = new SoundBank(m_AudioEngine, soundBank);
				}

				m_GameCategory = m_AudioEngine.GetCategory("Gameplay");
				m_MusicCategory = m_AudioEngine.GetCategory("Music");
				m_MenuCategory = m_AudioEngine.GetCategory("Menus");

				m_GameCategory.SetVolume(m_fEffectsVolume);
				m_MusicCategory.SetVolume(m_fMusicVolume);
				m_MenuCategory.SetVolume(m_fEffectsVolume);

				// These lists are created only on success, so they also tell the talk methods that
				// cues may be pooled.
				m_TalkCues = new List<Cue>();
				m_HumanTalkCues = new List<Cue>();
			}
			catch (NoAudioHardwareException)
			{
				m_AudioEngine = null;
				return;
			}
		}

		protected float m_fMusicVolume = 0.6f;
		protected float m_fEffectsVolume = 1.0f;

		/// <summary>
		/// The cooldown timers advance even without an engine, so throttling behaves the same with
		/// or without sound.
		/// </summary>
		public void Update(float fDeltaTime)
		{
			// The blood timer counts up since the last blood cue, while the hit timers count down
			// toward zero.
			m_fLastBloodTime += fDeltaTime;
			m_fLastZombieHitTime -= fDeltaTime;
			m_fLastFemaleHitTime -= fDeltaTime;
			m_fLastMaleHitTime -= fDeltaTime;
			m_fLastRicochetMetalTime -= fDeltaTime;
			m_fLastMonsterHitTime -= fDeltaTime;

			if (m_AudioEngine == null)
				return;

			// The fade factor moves by fDeltaTime per second, so a full fade takes one second.
			// Fading out at 0.016 s per frame gives 0.984 after the first frame, and the mode
			// returns to 0 once the factor is clamped at 0.
			if (m_iGameCategoryFadeMode == 1)//fade out
			{
				m_fGameFadeMultiplier -= fDeltaTime;
				if (m_fGameFadeMultiplier <= 0.0f)
				{
					m_fGameFadeMultiplier = 0.0f;
					m_iGameCategoryFadeMode = 0;
				}
				m_GameCategory.SetVolume(m_fEffectsVolume * m_fGameFadeMultiplier);
			}
			else if (m_iGameCategoryFadeMode == 2)//fade in
			{
				m_fGameFadeMultiplier += fDeltaTime;
				if (m_fGameFadeMultiplier >= 1.0f)
				{
					m_fGameFadeMultiplier = 1.0f;
					m_iGameCategoryFadeMode = 0;
				}
				m_GameCategory.SetVolume(m_fEffectsVolume * m_fGameFadeMultiplier);
			}

			if (m_iMenuCategoryFadeMode == 1)//fade out
			{
				m_fMenuFadeMultiplier -= fDeltaTime;
				if (m_fMenuFadeMultiplier <= 0.0f)
				{
					m_fMenuFadeMultiplier = 0.0f;
					m_iMenuCategoryFadeMode = 0;
				}
				m_MenuCategory.SetVolume(m_fEffectsVolume * m_fMenuFadeMultiplier);
			}
			else if (m_iMenuCategoryFadeMode == 2)//fade in
			{
				m_fMenuFadeMultiplier += fDeltaTime;
				if (m_fMenuFadeMultiplier >= 1.0f)
				{
					m_fMenuFadeMultiplier = 1.0f;
					m_iMenuCategoryFadeMode = 0;
				}
				m_MenuCategory.SetVolume(m_fEffectsVolume * m_fMenuFadeMultiplier);
			}

			// Tell the XACT engine it is time to do its lookahead work for cues that are currently playing.
			m_AudioEngine.Update();
		}

		/// <summary>
		/// The cue is not kept, so it cannot be stopped later. GetCue returns a handle for callers
		/// that need control, or null without a sound bank.
		/// </summary>
		public void PlayCue(string cueName)
		{
			if (m_SoundBank != null)
			{
				m_SoundBank.PlayCue(cueName);
			}
		}

		public Cue GetCue(string cueName)
		{
			if (m_SoundBank != null)
			{
				return m_SoundBank.GetCue(cueName);
			}
			return null;
		}

		protected float m_fLastBloodTime;

		/// <summary>
		/// Plays at most once per 0.15 seconds; calls inside that window are dropped, not queued.
		/// </summary>
		public void PlayBloodCue()
		{
			if (m_fLastBloodTime >= 0.15f)
			{
				PlayCue("Blood");
				m_fLastBloodTime = 0.0f;
			}
		}

		protected float m_fLastZombieHitTime;
		protected float m_fLastFemaleHitTime;
		protected float m_fLastMaleHitTime;
		protected float m_fLastRicochetMetalTime;
		protected float m_fLastMonsterHitTime;

		/// <summary>
		/// After playing, the cooldown is drawn uniformly from 0.5 to 1.0 seconds, so repeated hits
		/// don't sound at a fixed rhythm; the monster, female and male hit methods below work the
		/// same way.
		/// </summary>
		public void PlayZombieHitCue()
		{
			if (m_fLastZombieHitTime <= 0.0f)
			{
				PlayCue("ZombieHit");
				m_fLastZombieHitTime = 0.5f + ((float)Game1.Instance.Rand.NextDouble()) * 0.5f;
			}
		}

		public void PlayMonsterHitCue()
		{
			if (m_fLastMonsterHitTime <= 0.0f)
			{
				PlayCue("ClownGrunt");
				m_fLastMonsterHitTime = 0.5f + ((float)Game1.Instance.Rand.NextDouble()) * 0.5f;
			}
		}

		public void PlayFemaleHitCue()
		{
			if (m_fLastFemaleHitTime <= 0.0f)
			{
				PlayCue("FemaleHit");
				m_fLastFemaleHitTime = 0.5f + ((float)Game1.Instance.Rand.NextDouble()) * 0.5f;
			}
		}

		public void PlayMaleHitCue()
		{
			if (m_fLastMaleHitTime <= 0.0f)
			{
				PlayCue("MaleHit");
				m_fLastMaleHitTime = 0.5f + ((float)Game1.Instance.Rand.NextDouble()) * 0.5f;
			}			
		}

		/// <summary>
		/// Uses a fixed 0.075 second cooldown, far shorter than the voice hit cooldowns.
		/// </summary>
		public void PlayRicochetMetalCue()
		{
			if (m_fLastRicochetMetalTime <= 0.0f)
			{
				PlayCue("RicochetMetal");
				m_fLastRicochetMetalTime = 0.075f;
			}
		}

		protected List<Cue> m_TalkCues;

		/// <summary>
		/// Keeps at most three talk cues alive. The first three calls fill the list, and later
		/// calls reuse the first slot whose cue has stopped. If all three are still playing, the
		/// request is dropped.
		/// </summary>
		public void PlayTalkCue()
		{
			if (m_TalkCues == null || m_SoundBank == null)
				return;
			if (m_TalkCues.Count < 3)
			{
				Cue cue = m_SoundBank.GetCue("ZombieTalk");
				cue.Play();
				m_TalkCues.Add(cue);
			}
			else
			{
				for (int i = 0; i < m_TalkCues.Count; i++)
				{
					if (m_TalkCues[i].IsPlaying == false)
					{
						Cue cue = m_SoundBank.GetCue("ZombieTalk");
						cue.Play();
						m_TalkCues[i] = cue;
						return;
					}
				}
			}
		}

		protected List<Cue> m_HumanTalkCues;

		/// <summary>
		/// Works like the three-slot pool in PlayTalkCue, but with a separate list and a cue name
		/// chosen by the caller.
		/// </summary>
		public void PlayHumanTalkCue(string cuename)
		{
			if (m_HumanTalkCues == null || m_SoundBank == null)
				return;
			if (m_HumanTalkCues.Count < 3)
			{
				Cue cue = m_SoundBank.GetCue(cuename);
				cue.Play();
				m_HumanTalkCues.Add(cue);
			}
			else
			{
				for (int i = 0; i < m_HumanTalkCues.Count; i++)
				{
					if (m_HumanTalkCues[i].IsPlaying == false)
					{
						Cue cue = m_SoundBank.GetCue(cuename);
						cue.Play();
						m_HumanTalkCues[i] = cue;
						return;
					}
				}
			}
		}

		protected int m_iGameCategoryFadeMode;			// 0 == NONE, 1 == Fade Out, 2 == Fade In
		protected int m_iMenuCategoryFadeMode;			// 0 == NONE, 1 == Fade Out, 2 == Fade In
		protected float m_fGameFadeMultiplier;
		protected float m_fMenuFadeMultiplier;

		/// <summary>
		/// Starting a fade resets the factor to its starting end, so calling this mid-fade restarts
		/// from full volume; fade in likewise restarts from silence.
		/// </summary>
		public void FadeOutGameCategory()
		{
			m_iGameCategoryFadeMode = 1;
			m_fGameFadeMultiplier = 1.0f;
		}

		public void FadeInGameCategory()
		{
			m_iGameCategoryFadeMode = 2;
			m_fGameFadeMultiplier = 0.0f;
		}

		public void FadeOutMenuCategory()
		{
			m_iMenuCategoryFadeMode = 1;
			m_fMenuFadeMultiplier = 1.0f;
		}

		public void FadeInMenuCategory()
		{
			m_iMenuCategoryFadeMode = 2;
			m_fMenuFadeMultiplier = 0.0f;
		}

		protected Cue m_MusicCue;

		/// <summary>
		/// A request for the cue already playing is ignored (names compared case-insensitively), so
		/// callers may ask for the same track every frame without restarting it.
		/// </summary>
		public void PlayMusic(string cueName)
		{
			if (m_MusicCue != null && String.Compare(m_MusicCue.Name, cueName, StringComparison.CurrentCultureIgnoreCase) == 0)
				return;

			// Any other track is cut off immediately before the new one starts.
			StopMusic();

			if (m_SoundBank != null)
			{
				m_MusicCue = m_SoundBank.GetCue(cueName);
				if (m_MusicCue != null)
				{
					m_MusicCue.Play();
				}
			}
		}

		public void StopMusic()
		{
			if (m_MusicCue != null)
			{
				m_MusicCue.Stop(AudioStopOptions.Immediate);
				// Clearing the reference lets a later PlayMusic with the same name start it again.
				m_MusicCue = null;
			}
		}
	}
}
