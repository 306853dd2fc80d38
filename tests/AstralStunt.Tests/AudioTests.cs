using System;
using System.IO;
using System.Linq;
using Audio;
using StandIn;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;

namespace AstralStunt.Tests
{
	// the audio jobs: the SFX snapshot, the pool of one-shot sources and its callers, blended and looped sources, and what the
	// bike and the ragdoll play during a run; stand-alone components in a plain world loaded from a scene the test writes
	public class AudioTests : IDisposable
	{
		const string Accelerate = "AccelerateButton";

		public void Dispose()
		{
			TestSection.Delete();
		}

		// a fresh world holding these objects (JSON in the data form)
		static void World(params string[] roots)
		{
			Host.EchoLog = false;
			Host.Reset();
			Directory.CreateDirectory(TestSection.Folder);
			// The file name must match the scene name loaded below.
			File.WriteAllText(Path.Combine(TestSection.Folder, "Audio.json"), "{\"roots\": [" + string.Join(",\n", roots) + "]}");
			SceneManager.LoadSceneAsync("Audio", LoadSceneMode.Additive);
		}

		/// <summary>
		/// Name and components go in unescaped, so each must already be valid JSON text.
		/// </summary>
		static string Root(string name, params string[] components)
		{
			return "{\"name\": \"" + name + "\", \"components\": [" + string.Join(", ", components) + "]}";
		}

		// an AudioClipGroup of clips "name:intensity:probability"
		static string Group(bool is3D, params string[] clips)
		{
			// "hard:4:3" gives a clip named hard with intensity 4 and probability 3; fewer than
			// three parts throws.
			return "{\"m_is3DSound\": " + (is3D ? "true" : "false") + ", \"m_audioClips\": [" + string.Join(", ", clips.Select(c => c.Split(':')).Select(c =>
				"{\"audioClip\": {\"type\": \"AudioClip\", \"name\": \"" + c[0] + "\"}, \"intensity\": " + c[1] + ", \"probability\": " + c[2] + "}")) + "]}";
		}

		// the clip and volume a source last played once
		static string OneShot(AudioSource source)
		{
			var clip = (AudioClip)GameRun.Internal(source, "m_lastOneShotClip");
			// Null if the source never played once. ToString uses the current culture, so the
			// expected strings assume a dot as decimal separator.
			return clip == null ? null : clip.name + " " + ((float)GameRun.Internal(source, "m_lastOneShotVolume")).ToString("0.00");
		}

		// the sources below the object that play, as "clip volume", by clip name
		static string Playing(GameObject go)
		{
			// Inactive children count too; sorting drops hierarchy order; none playing gives "".
			return string.Join(", ", go.GetComponentsInChildren<AudioSource>(true).Where(s => s.isPlaying)
				.Select(s => s.clip.name + " " + s.volume.ToString("0.00")).OrderBy(s => s));
		}

		// the pool's source number i
		static AudioSource Pooled(int i)
		{
			// Numbers are padded to three digits, e.g. audioSource_011; a missing name makes
			// GetComponent throw.
			return GameObject.Find("audioSource_" + i.ToString("000")).GetComponent<AudioSource>();
		}

		// the snapshot the SFX mixer is in
		static string Snapshot()
		{
			AudioMixer sfx = Resources.Load<MixerGroups>("Audio/AudioMixerGroups").SFX;
			return ((AudioMixerSnapshot)GameRun.Internal(sfx, "m_currentSnapshot")).name;
		}

		[Fact]
		public void OneShotsTakeTheNextFreeOfTwelvePooledSourcesWithAClipDrawnByProbabilityOrNearestIntensity()
		{
			World(Root("Gate", "{\"type\": \"TriggeredAudioSource\", \"m_volume\": 0.8, \"m_audioClipGroup\": "
				+ Group(true, "soft:0:1", "hard:4:3") + "}"), Root("Post", "{\"type\": \"TriggeredAudioSource\", \"m_audioClipGroup\": " + Group(true, "low:2:1") + "}"));
			GameObject gate = GameObject.Find("Gate");
			gate.GetComponent<TriggeredAudioSource>().TriggerEvent(null);
			Transform pool = GameObject.Find("SoundFXPlayer").transform;
			// Twelve sources, one moved under Gate because the group is 3D, leaves 11 under the
			// pool.
			Assert.Equal(11, pool.childCount);
			Assert.Equal(gate.transform, Pooled(0).transform.parent);
			Assert.Equal(1f, Pooled(0).spatialBlend);
			Assert.Matches("^(soft|hard) 0.80$", OneShot(Pooled(0)));

			var group = (AudioClipGroup)GameRun.Internal(gate.GetComponent<TriggeredAudioSource>(), "m_audioClipGroup");
			// Volume 0.5; intensity 1.5 is nearer soft's 0 than hard's 4, and 2.5 nearer hard's 4.
			SoundFXPlayer.PlayOnce(group, 0.5f, 1.5f);
			SoundFXPlayer.PlayOnce(group, 0.5f, 2.5f);
			Assert.Equal(new[] { "soft 0.50", "hard 0.50", null }, Enumerable.Range(1, 3).Select(i => OneShot(Pooled(i))));
			// Without a transform the 3D group plays flat.
			Assert.Equal(0f, Pooled(1).spatialBlend);
			// Probabilities 1 and 3 give hard 3/4, about 750 in 1000 with a standard deviation
			// near 13.7, so the range is some 3.6 deviations each side.
			int hard = Enumerable.Range(0, 1000).Count(i => group.GetRandomClip().name == "hard");
			Assert.InRange(hard, 700, 800);

			// all twelve are busy in this frame, so the last call finds none; a source is free again once the pool sees it silent
			for (int i = 0; i < 10; i++)
			{
				SoundFXPlayer.PlayOnce(group, 0.3f, 0f);
			}
			// Sources 0 to 2 were taken, so the calls take 3 to 11 and the tenth finds none;
			// source 1 still holding soft 0.50 shows none was reused.
			Assert.Equal(new[] { "soft 0.50", "soft 0.30" }, new[] { 1, 11 }.Select(i => OneShot(Pooled(i))));
			Host.Wait(0.2f);
			// Source 0 is the first free one; it leaves Gate for the pool and plays flat again.
			SoundFXPlayer.PlayOnce(group, 1f, 0f);
			Assert.Equal("soft 1.00", OneShot(Pooled(0)));
			Assert.Equal(pool, Pooled(0).transform.parent);
			Assert.Equal(0f, Pooled(0).spatialBlend);

			// below the softest clip's intensity that clip plays; a source whose object is destroyed while it plays is replaced
			var post = GameObject.Find("Post").GetComponent<TriggeredAudioSource>();
			SoundFXPlayer.PlayOnce((AudioClipGroup)GameRun.Internal(post, "m_audioClipGroup"), 0.5f, post.transform, 0.5f);
			// Intensity 0.5 lies below low's 2; source 0 is busy, so source 1 plays.
			Assert.Equal("low 0.50", OneShot(Pooled(1)));
			UnityEngine.Object.Destroy(post.gameObject);
			Host.Wait(0.2f);
			// Source 1 went with Post, leaving 11; its replacement makes 12.
			Assert.Equal(12, pool.childCount);
		}

		[Fact]
		public void MouseOfTheBlendTestCrossfadesTheTwoLoopsAroundTheIntensityAtTheVolume()
		{
			World(Root("Wind", "{\"type\": \"BlendedAudioSource\", \"m_audioClipGroup\": " + Group(false, "low:0:1", "mid:5:1", "high:10:1") + "}",
				"{\"type\": \"AudioBlendTest\", \"m_source\": \"#\"}"));
			GameObject wind = GameObject.Find("Wind");
			Host.SetScreen(1000, 500);
			Host.SetMousePosition(new Vector3(300f, 250f, 0f));
			Host.Wait(0.1f);
			Assert.Equal(new[] { "Wind_BlendedAudioSource_audioSource", "Wind_BlendedAudioSource_audioSource" },
				wind.GetComponentsInChildren<AudioSource>().Select(s => s.name));
			// Worked: x 300 of 1000 fits intensity 3, between low (0) and mid (5) with weights 0.4
			// and 0.6; y 250 of 500 fits volume 0.5, giving 0.20 and 0.30.
			Assert.Equal("low 0.20, mid 0.30", Playing(wind));
			AudioSource mid = wind.GetComponentsInChildren<AudioSource>().First(s => s.clip.name == "mid");

			Host.SetMousePosition(new Vector3(800f, 500f, 0f));
			Host.Wait(0.1f);
			// (800, 500): intensity 8 between mid (5) and high (10), weights 0.4 and 0.6, volume
			// 1.
			Assert.Equal("high 0.60, mid 0.40", Playing(wind));
			// The source playing mid keeps it; only the other changes clip.
			Assert.Equal("mid", mid.clip.name);
			wind.GetComponent<BlendedAudioSource>().Stop();
			Assert.Equal("", Playing(wind));
		}

		[Fact]
		public void KeysOfTheAudioTriggerPlayOnceAndCrossfadeTheNextLoopOverTheFadeTime()
		{
			World(Root("Loops", "{\"type\": \"LoopAudioSource\", \"m_crossfadeTime\": 0.5}", "{\"type\": \"TriggerAudio\", \"m_loopSources\": ["
				+ "{\"type\": \"AudioClip\", \"name\": \"rain\"}, {\"type\": \"AudioClip\", \"name\": \"surf\"}], \"m_triggeredGroup\": " + Group(false, "bell:1:1") + "}"));
			GameObject loops = GameObject.Find("Loops");
			Host.Frame();
			Host.PressKey(KeyCode.A);
			Assert.Equal("bell 1.00", OneShot(Pooled(0)));
			Host.PressKey(KeyCode.L);
			Host.Wait(0.6f);
			// 0.6 s exceeds the 0.5 s crossfade, so rain is alone at full volume.
			Assert.Equal("rain 1.00", Playing(loops));
			Host.PressKey(KeyCode.L);
			Host.Wait(0.25f);
			// Halfway through the 0.5 s fade: rain down from 1, surf up from 0.
			Assert.Equal("rain 0.50, surf 0.50", Playing(loops));
			Host.Wait(0.3f);
			Assert.Equal("surf 1.00", Playing(loops));
			Assert.Equal(new[] { "Play random audio..", "Play loop audio 0: rain", "Play loop audio 1: surf" }, Host.Log);
			// Only active sources count here, unlike Playing.
			Assert.Equal(new[] { "Loops_LoopAudioSource_audioSource" }, loops.GetComponentsInChildren<AudioSource>().Select(s => s.name));

			// at a lower volume the next loop fades in to it; a loop asked for during that fade takes it over at the same pace
			loops.GetComponent<LoopAudioSource>().SetVolume(0.5f);
			Host.PressKey(KeyCode.L);
			Host.Wait(0.25f);
			// The list wraps, so rain is next, halfway up to the new volume 0.5; surf fades from
			// 1.
			Assert.Equal("rain 0.25, surf 0.50", Playing(loops));
			Host.PressKey(KeyCode.L);
			Host.Wait(0.1f);
			// The incoming loop rises 0.5 per 0.5 s, so 0.10 after 0.1 s.
			Assert.Equal("rain 0.05, surf 0.10", Playing(loops));
			Host.Wait(0.45f);
			// 0.55 s in all passes the 0.5 s fade.
			Assert.Equal("surf 0.50", Playing(loops));

			loops.GetComponent<LoopAudioSource>().StopSound();
			// StopSound silences at once, with no fade.
			Assert.Equal("", Playing(loops));
			Assert.False(loops.GetComponent<LoopAudioSource>().IsPlayingLoop);
		}

		[Fact]
		public void SfxAreOffInTheMenuAndPauseAndOnInPlayWhereTheRunningBikeBlowsWindAndClicksAsItRollsFree()
		{
			TestSection.Write("Coast_1", "Bay", finish: 100f);
			using (var run = new GameRun())
			{
				Assert.Equal("Off", Snapshot());
				run.EnterSection();
				Assert.Equal("On", Snapshot());
				GameObject bike = PlayerManager.player.playerTransform.gameObject;
				Assert.Equal("", Playing(bike));

				Host.PointerDown(Accelerate);
				run.Wait(2f);
				float speed = PlayerManager.player.locomotion.CurrentSpeed();
				AudioSource wind = bike.GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying);
				Assert.Equal("wind", wind.clip.name);
				Assert.True(wind.loop);
				// Bounds scale with the speed read just above.
				Assert.InRange(wind.volume, 0.02f * speed, 0.05f * speed);
				Host.PointerUp(Accelerate);
				run.Wait(0.5f);
				// Which pool source took the click is not fixed, so all twelve are searched.
				Assert.Contains(Enumerable.Range(0, 12).Select(i => OneShot(Pooled(i))), shot => shot != null && shot.StartsWith("click"));

				run.Press("PlayScreen(Clone)/MenuButton");
				run.Wait(1f);
				Assert.Equal("Off", Snapshot());
				run.Press("Quit");
				run.Wait(2f);
				Assert.Equal("", Playing(bike));
			}
		}

		[Fact]
		public void CrashPlaysTheRidersGroanAndHitAndTheRagdollThudsAndBleedsWhereItStrikes()
		{
			TestSection.Write("Coast_1", "Bay", obstacle: true);
			using (var run = new GameRun())
			{
				run.EnterSection();
				Host.PointerDown(Accelerate);
				// At most 600 frames, so the test ends even if no crash comes.
				for (int i = 0; i < 600 && PlayerManager.player.locomotion.LastCrashReason == CrashReason.None; i++)
				{
					Host.Frame();
				}
				// the ragdoll thuds as it is enabled, and again a step later as it strikes the bike it left
				Host.Frame();
				// Pool sources are taken in order, so slots 0 to 3 hold the sounds in play order.
				Assert.Equal(new[] { "thud 1.00", "groan 1.00", "hit 1.00", "thud 1.00" }, Enumerable.Range(0, 4).Select(i => OneShot(Pooled(i))));

				// then it flies through the obstacle (x 11.5 to 12.5), bleeding where it touches
				run.Wait(1f);
				ParticleSystem blood = PlayerManager.player.ragDollTransform.GetComponentInChildren<ParticleSystem>();
				Assert.True((int)GameRun.Internal(blood, "m_emitted") > 0);
				Assert.InRange(blood.transform.position.x, 11.5f, 12.5f);
				Assert.InRange(blood.transform.position.y, 0.5f, 2f);
			}
		}
	}
}
