// Music, sound effects, voice lines and the arena light show (issue 9) through the real scripts: a new
// game run past its loading screen, then the events that the game sends to its audio.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests
{
	/// <summary>
	/// The writer returned by Play.Start for the game started last; Heard searches all of its text,
	/// and each Game call replaces it, so counts begin again in every test.
	/// </summary>
	static StringWriter run;
	/// <summary>
	/// Evaluated on every use, so it always reads the AudioController instance that the current
	/// game made.
	/// </summary>
	static AudioSource Music => AudioController.instance._AudioSource;

	// A new game run for this long: loading ends at 6.1 s, the intro gives way to track_1 at 13.2 s.
	static void Game(float seconds)
	{
		(AudioController.next_heartbeat, GameEngine.game_speed, GameEngine.slow_motion, Player_Profile.ipod_music_enabled) = (0, 1, 0, 0);
		// The fields assigned just above are static and keep their values from the previous test
		// in the same process, so they are reset before the scene starts.
		run = Play.Start("Load_New_Game", ("controller_mode", 1));
		Engine.Run(seconds);
	}

	/// <summary>
	/// Counts output lines that contain "audio: " followed by any of the given texts. A line that
	/// matches two texts still counts once, and a text ending in "_" matches every numbered clip
	/// that starts with it.
	/// </summary>
	static int Heard(params string[] lines) => run.ToString().Split('\n').Count(l => lines.Any(x => l.Contains("audio: " + x)));

	// Steps until the count of these lines grows; then the time must be in the window just before the beat.
	static void OnNextBeat(params string[] lines)
	{
		int n = Heard(lines);
		// The 60-step bound keeps a beat that never comes from hanging the test; the assert below
		// then fails instead.
		for (int i = 0; i < 60 && Heard(lines) == n; i++) Engine.Step();
		// Exactly one more line is allowed, so the event must have played one sound on that beat,
		// not several.
		Assert.Equal(n + 1, Heard(lines));
		Assert.InRange(AudioController.next_heartbeat - Time.time, 0, 0.02f);
	}

	[Fact]
	public void IntroPlaysAfterLoadingThenFirstTrackLoops()
	{
		Game(6.2f);
		string s = run.ToString();
		// IndexOf gives -1 for a text that is missing, so an intro that is never played fails this
		// comparison as well.
		Assert.True(s.IndexOf("play intro") > s.IndexOf("\".1 /\""));
		Assert.Equal("intro", Music.clip.name);
		// 6.2 + 7.2 = 13.4 s, which is past the 13.2 s hand-over, and by then each clip has been
		// played exactly once.
		Engine.Run(7.2f);
		Assert.Equal((1, 1), (Heard("AudioController play intro"), Heard("AudioController play track_1")));
		Assert.Equal(("track_1", true, true), (Music.clip.name, Music.loop, Music.isPlaying));
	}

	[Theory]
	[InlineData("death", "death_", 3.6f, "track_1")]
	[InlineData("countdown", "countdown_1", 8, "countdown_1")]
	[InlineData("break", "break_", 1.8f, "track_2")]
	[InlineData("transition", "transition_", 7.2f, "track_1")]
	[InlineData("shield_death", "build_", 7.2f, "track_1")]
	public void EachEventPlaysItsSectionThenTheNext(string ev, string section, float length, string next)
	{
		// At 13.5 s track_1 is playing; the statics set next give every event the same starting
		// state: 3 lives, bonus 1, no countdown and a live ship.
		Game(13.5f);
		(GameEngine.lives, GameEngine.bonus, GameEngine.countdown_active, GameEngine.player_ship_alive) = (3, 1, 0, 1);
		AudioController.instance.TriggerTrackEvent(ev);
		// The section is checked as a prefix, so any clip whose name starts with it passes, for
		// example death_1 or death_2 for death.
		Assert.StartsWith(section, Music.clip.name);
		// length is the section's running time in seconds. After it, the music must have moved on
		// to the next clip, which for countdown is the same clip.
		Engine.Run(length);
		Assert.Equal(next, Music.clip.name);
	}

	[Fact]
	public void DeathInsideShieldSectionKeepsItsClipAndEitherDeathClipIsHeard()
	{
		Game(13.5f);
		GameEngine.lives = 3;
		AudioController.instance.TriggerTrackEvent("shield_death");
		Engine.Run(5);
		// Sixty requests make it all but certain that both death clips come up if the choice
		// between them varies; the assert needs each one at least once.
		for (int i = 0; i < 60; i++) AudioController.instance.TriggerTrackEvent("death");
		Assert.True(Heard("AudioController play death_1") > 0 && Heard("AudioController play death_2") > 0);
		Engine.Run(3);
		// 5 + 3 = 8 s is past the 7.2 s build section, and a death clip is playing by then; 0.7 s
		// later the music is back on track_1.
		Assert.StartsWith("death_", Music.clip.name);
		Engine.Run(0.7f);
		Assert.Equal("track_1", Music.clip.name);
	}

	[Fact]
	public void MultiplierRaisesTrackOnNextBeat()
	{
		Game(13.5f);
		(GameEngine.bonus, GameEngine.countdown_active, GameEngine.player_ship_alive) = (2, 0, 1);
		AudioController.instance.MultiplierIncrease();
		// Multiplier 2 selects track_7, but the change waits for the beat, so right after the call
		// track_1 is still playing.
		Assert.Equal("track_1", Music.clip.name);
		OnNextBeat("AudioController play track_7");
	}

	[Fact]
	public void BeatFollowsSampleSetIntervalAndEnemiesPulseOnIt()
	{
		Game(5);
		Audio_Samples.clips.heartbeat_interval = 0.5f;
		Engine.Run(1.2f);
		(GameEngine.max_enemies, GameEngine.total_enemies) = (5, 0);
		// A cap of 5 with none counted leaves room for this one drone.
		GameEngine.instance.SpawnEnemyDrone(1);
		Engine.Run(1.1f);
		var enemy = ((Enemy_AI_Chase)Object.FindObjectOfType(typeof(Enemy_AI_Chase))).transform;
		int beats = 0;
		for (int i = 0; i < 120; i++)
		{
			float beat = AudioController.next_heartbeat;
			Engine.Step();
			// A step that crossed the beat time counts as a beat step. On it the enemy is at scale
			// 1.5 and the next beat is set exactly 0.5 s later; on every other step the scale is
			// 1.
			bool on = Time.time >= beat;
			Assert.Equal(on ? 1.5f : 1, enemy.localScale.x, 3);
			if (on) Assert.Equal(0.5f, AudioController.next_heartbeat - Time.time, 3);
			if (on) beats++;
		}
		// The range allows one beat of slack, depending on where the first beat falls within the
		// 120 steps.
		Assert.InRange(beats, 3, 4);
	}

	[Fact]
	public void ExplosionsAndFillsPlayTheirSoundsAndThreeQuickOnesSlowTheGame()
	{
		Game(13.5f);
		(GameEngine.data_shield_disabled, GameEngine.current_life_kills) = (0, 0);
		// Five kills in one life come before any fill; the assert below shows the fill is not
		// played at once but on the next beat.
		for (int i = 0; i < 5; i++) GameEngine.instance.TrackPlayerKill();
		string[] fills = { "AudioController one-shot fill_1", "AudioController one-shot stutter_" };
		Assert.Equal(0, Heard(fills));
		OnNextBeat(fills);
		for (int i = 0; i < 3; i++) GameEngine.instance.DestroyEnemyShip(10, null);
		// The three explosions in the same frame give each of these one-shots once in total, not
		// once per explosion.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Heard("AudioController one-shot enemy_explosion_sfx"), Heard("AudioController one-shot hit_fx_1"), Heard("AudioController one-shot sample_") });
		// Three explosions in quick succession slow time to 0.75; half a second later it is back
		// to 1, and the slow-motion message is shown.
		Assert.Equal(0.75f, Time.timeScale);
		Engine.Run(0.5f);
		Assert.Equal(("AUTO.EXE / SLOW_MOTION", 1f), (GameEngine.msg, Time.timeScale));
	}

	[Fact]
	public void VoiceLinePlaysUnlessOneIsPlaying()
	{
		Game(8.5f);
		var nav = Audio_Ship_Nav.instance;
		nav.StartCoroutine(nav.VoiceOver("voice_over_9"));
		Engine.Run(0.2f);
		nav.StartCoroutine(nav.VoiceOver("voice_over_2"));
		Engine.Run(0.4f);
		// voice_over_2, asked for 0.2 s into voice_over_9, is dropped, not queued: 0.4 s later it
		// still has not played.
		Assert.Equal((1, 0), (Heard("Audio_Ship_Nav play voice_over_9"), Heard("Audio_Ship_Nav play voice_over_2")));
		Engine.Run(1.1f);
		// 0.2 + 0.4 + 1.1 = 1.7 s after the first line, a new request plays at once, without even
		// a step.
		nav.StartCoroutine(nav.VoiceOver("voice_over_2"));
		Assert.Equal(1, Heard("Audio_Ship_Nav play voice_over_2"));
	}

	[Fact]
	public void FloorAndWallsFollowTheBass()
	{
		Game(13.5f);
		GameEngine.countdown_active = 0;
		Engine.Step();
		var (floor, wall) = (Hypnotic.trance.Floor_Material, Hypnotic_Wall.trance.Wall_Material);
		Assert.Equal((0f, 0f), (floor.color.r, wall.color.r));
		var rest = floor.mainTextureOffset;
		int n = Music.clip.samples;
		// Every sample of the music clip becomes a full-scale sine of 689 cycles per 44100
		// samples; one step later floor and wall are at red 0.5 and the floor texture has moved.
		Music.clip.SetData(Enumerable.Range(0, n).Select(i => Mathf.Sin(2 * Mathf.PI * 689 * i / 44100f)).ToArray(), 0);
		Engine.Step();
		Assert.Equal((0.5f, 0.5f), (floor.color.r, wall.color.r));
		Assert.NotEqual(rest, floor.mainTextureOffset);
		var shown = Hypnotic_Wall.trance.renderer.sharedMaterial;
		// The wall's renderer then shows tex_6 at the same 0.5 red.
		Assert.Equal(("tex_6", 0.5f), (shown.mainTexture.name, shown.color.r));
	}

	// The first sequencer, made as the engine would (its music clips are no inspector fields): the intro
	// plays to its cue point a beat before its end, then the track loops, and the beats stay on the intro's grid.
	[Fact]
	public void FirstSequencerPlaysIntroToItsCueThenTrackOnTheBeatGrid()
	{
		run = Play.Start("Splash");
		new GameObject("__iPhone_Console").AddComponent<GUIText>().gameObject.AddComponent<iPhone_Console>();
		var music = new GameObject("Music").AddComponent<AudioSource>();
		var v1 = music.gameObject.AddComponent<AudioController_v1>();
		// A 2 s mono intro (88200 samples at 44.1 kHz) and a 1 s track; the track field is
		// private, so it is set through reflection.
		v1.intro = AudioClip.Create("intro", 44100 * 2, 1, 44100, false, false);
		typeof(AudioController_v1).GetField("track", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(v1, AudioClip.Create("track", 44100, 1, 44100, false, false));
		Engine.Step();
		float start = Time.time;
		Engine.Run(1.5f);
		Assert.Equal(("intro", true), (music.clip.name, music.isPlaying));
		Engine.Run(0.1f);
		// The intro is still playing at 1.5 s and the track is looping by 1.6 s, so the cue falls
		// between them. For a 2 s intro with the cue a beat before its end, that makes the beat
		// roughly 0.4 to 0.5 s.
		Assert.Equal(("track", true, true), (music.clip.name, music.loop, music.isPlaying));
		Engine.Run(0.6f);
		float beats = (AudioController_v1.next_heartbeat - start) / AudioController_v1.heartbeat_interval;
		// Beats elapsed since start must be a whole number to two decimals; for example, 4.50 s at
		// a 0.45 s interval gives 10.00.
		Assert.Equal(Mathf.Round(beats), beats, 2);
	}

}
