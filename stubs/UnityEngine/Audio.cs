// Stand-in for the sound device: sources keep their clip, position and state and print one
// `audio:` line per Play/Stop/Pause/PlayOneShot; the spectrum and output data are computed from
// the samples of what is playing (blank placeholder clips give zeros).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular, Blackman }

	public class AudioClip : Object
	{
		internal float[] data;
		public int samples, channels = 1, frequency = 44100;
		public float length => frequency == 0 ? 0 : samples / (float)frequency;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		public bool SetData(float[] values, int offsetSamples)
		{
			data ??= new float[samples * channels];
			Array.Copy(values, 0, data, offsetSamples * channels, Math.Min(values.Length, data.Length - offsetSamples * channels));
			return true;
		}
		internal float Sample(long i, int channel) => data == null || i < 0 || i >= samples ? 0 : data[i * channels + Math.Min(channel, channels - 1)];
	}

	public class AudioListener : Behaviour
	{
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) =>
			AudioSource.Spectrum(AudioSource.Playing(), samples, channel, window);
	}

	public class AudioSource : Behaviour
	{
		AudioClip _clip;
		public AudioClip clip { get => _clip; set { if (value != _clip) { time = 0; isPlaying = paused = false; } _clip = value; } } // as in the engine, a new clip stops the source and starts at its beginning
		/// <summary>
		/// isPlaying can be set from outside here, while in Unity it is a read-only property.
		/// </summary>
		public bool loop, isPlaying;
		public float pitch = 1, time;
		bool paused;
		readonly List<(AudioClip clip, float time, float volume)> shots = new List<(AudioClip, float, float)>();

		void Say(string what, AudioClip c) => Engine.Print($"audio: {name} {what} {(c ? c.name : "(no clip)")}");

		public void Play() { Say("play", clip); isPlaying = clip; paused = false; }
		public void Stop() { if (isPlaying || paused) Say("stop", clip); isPlaying = paused = false; time = 0; }
		public void Pause() { Say("pause", clip); paused = isPlaying; isPlaying = false; }
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float volumeScale) { Say("one-shot", c); if (c) shots.Add((c, 0, volumeScale)); }

		internal static List<(AudioClip, float, float)> Playing() => Engine.Live().SelectMany(g => g.components.OfType<AudioSource>())
			.SelectMany(s => s.Voices()).ToList();
		IEnumerable<(AudioClip, float, float)> Voices() => (isPlaying && clip ? new[] { (clip, time, 1f) } : new (AudioClip, float, float)[0])
			.Concat(shots);

		internal static void Advance(float dt)
		{
			foreach (var s in Engine.Live().SelectMany(g => g.components.OfType<AudioSource>()))
			{
				for (int i = s.shots.Count - 1; i >= 0; i--)
				{
					var sh = s.shots[i];
					if (sh.time + dt * s.pitch >= sh.clip.length) s.shots.RemoveAt(i);
					else s.shots[i] = (sh.clip, sh.time + dt * s.pitch, sh.volume);
				}
				if (!s.isPlaying || !s.clip) continue;
				s.time += dt * s.pitch;
				if (s.time < s.clip.length) continue;
				if (s.loop && s.clip.length > 0) s.time %= s.clip.length;
				else { s.isPlaying = false; s.time = 0; }
			}
		}

		public void GetOutputData(float[] samples, int channel) => Mix(Voices(), samples, channel);
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Spectrum(Voices(), samples, channel, window);

		// The last samples.Length samples before the play position, mixed.
		static void Mix(IEnumerable<(AudioClip clip, float time, float volume)> voices, float[] samples, int channel)
		{
			Array.Clear(samples);
			foreach (var (c, t, v) in voices)
			{
				long end = (long)(t * c.frequency);
				for (int i = 0; i < samples.Length; i++) samples[i] += c.Sample(end - samples.Length + i, channel) * v;
			}
		}

		/// <summary>
		/// Neither spectrum call checks the length of samples here; Unity requires a power of two
		/// from 64 to 8192.
		/// </summary>
		internal static void Spectrum(IEnumerable<(AudioClip, float, float)> voices, float[] samples, int channel, FFTWindow window)
		{
			int n = samples.Length * 2;
			var x = new float[n];
			Mix(voices, x, channel);
			Array.Clear(samples);
			if (x.All(v => v == 0)) return;
			var re = new double[n];
			var im = new double[n];
			for (int i = 0; i < n; i++)
			{
				double a = 2 * Math.PI * i / (n - 1);
				double w = window == FFTWindow.Blackman ? 0.42 - 0.5 * Math.Cos(a) + 0.08 * Math.Cos(2 * a) : 1;
				re[i] = x[i] * w;
			}
			Fft(re, im);
			for (int k = 0; k < samples.Length; k++) samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) * 2 / n);
		}

		static void Fft(double[] re, double[] im)
		{
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++)
			{
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1) j ^= bit;
				j ^= bit;
				if (i < j) { (re[i], re[j]) = (re[j], re[i]); (im[i], im[j]) = (im[j], im[i]); }
			}
			for (int len = 2; len <= n; len <<= 1)
			{
				double ang = -2 * Math.PI / len;
				for (int i = 0; i < n; i += len)
					for (int k = 0; k < len / 2; k++)
					{
						double wr = Math.Cos(ang * k), wi = Math.Sin(ang * k);
						int a = i + k, b = a + len / 2;
						double tr = re[b] * wr - im[b] * wi, ti = re[b] * wi + im[b] * wr;
						re[b] = re[a] - tr; im[b] = im[a] - ti;
						re[a] += tr; im[a] += ti;
					}
			}
		}
	}
}
