// Stand-in for Unity's audio: clips, sources that play through the frames, the listener's mix handed
// to OnAudioFilterRead on the main camera, a plain microphone device, the mixer, and WWW reading
// local files (WAV decoded with NAudio.Core, MP3 with NLayer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NAudio.Wave;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		float[] data;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return samples / (float)frequency; } }
		public bool isReadyToPlay { get { return true; } }

		/// <summary>lengthSamples counts the samples of one channel, as in Unity.</summary>
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency,
				data = new float[lengthSamples * channels] };
		}

		/// <summary>Copies interleaved samples out of the clip from the given sample of one channel.</summary>
		public bool GetData (float[] buffer, int offsetSamples)
		{
			int start = offsetSamples * channels, n = Math.Max (0, Math.Min (buffer.Length, data.Length - start));
			Array.Copy (data, start, buffer, 0, n);
			return true;
		}

		public bool SetData (float[] buffer, int offsetSamples)
		{
			int start = offsetSamples * channels, n = Math.Max (0, Math.Min (buffer.Length, data.Length - start));
			Array.Copy (buffer, 0, data, start, n);
			return true;
		}

		internal float Sample (int index, int channel) { return data [index * channels + Math.Min (channel, channels - 1)]; }
	}

	public static class AudioSettings
	{
		public static int outputSampleRate { get; set; } = 44100;
		public static void GetDSPBufferSize (out int bufferLength, out int numBuffers) { bufferLength = 1024; numBuffers = 4; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		double position;

		public bool isPlaying { get { return playing; } }
		public float time {
			get { return clip ? (float)(position / clip.frequency) : 0f; }
			set { if (clip) position = value * clip.frequency; }
		}

		/// <summary>Plays from the current time; a playing source starts again from the beginning.</summary>
		public void Play ()
		{
			if (!clip) return;
			if (playing) position = 0;
			playing = true;
		}

		public void Stop () { playing = false; position = 0; }

		/// <summary>Magnitudes of numSamples bins of a DFT of 2 × numSamples samples of the channel from
		/// the play position, Blackman-Harris windowed or not; zeros while the source is silent.</summary>
		public float[] GetSpectrumData (int numSamples, int channel, FFTWindow window)
		{
			var result = new float[numSamples];
			if (!playing || !clip || clip.samples == 0) return result;
			int n = numSamples * 2, start = (int)position;
			var x = new double[n];
			double windowSum = 0;
			for (int i = 0; i < n; i++) {
				double w = Window (window, i, n);
				windowSum += w;
				int index = start + i;
				x [i] = index < clip.samples ? clip.Sample (index, channel) * w : 0;
			}
			for (int k = 0; k < numSamples; k++) {
				double re = 0, im = 0;
				for (int i = 0; i < n; i++) {
					double a = 2 * Math.PI * k * i / n;
					re += x [i] * Math.Cos (a);
					im -= x [i] * Math.Sin (a);
				}
				result [k] = (float)(2 * Math.Sqrt (re * re + im * im) / windowSum);
			}
			return result;
		}

		static double Window (FFTWindow window, int i, int n)
		{
			if (window != FFTWindow.BlackmanHarris) return 1;
			double t = 2 * Math.PI * i / (n - 1);
			return 0.35875 - 0.48829 * Math.Cos (t) + 0.14128 * Math.Cos (2 * t) - 0.01168 * Math.Cos (3 * t);
		}

		/// <summary>Mixes one frame of the playing sources (× volume, stereo, interleaved) and hands it to
		/// OnAudioFilterRead of the scripts on the main camera, the listener, in component order.</summary>
		internal static void MixFrame ()
		{
			int frames = Mathf.RoundToInt (AudioSettings.outputSampleRate * Engine.frameTime);
			var data = new float[frames * 2];
			foreach (var source in Engine.Objects ().Where (go => go.activeInHierarchy).SelectMany (go => go.GetComponents<AudioSource> ()).ToList ())
				if (source.enabled && source.playing) source.Mix (data, frames);
			Microphone.Advance (frames);
			Camera listener = Camera.main;
			if (listener == null) return;
			foreach (var mb in listener.GetComponents<MonoBehaviour> ())
				if (mb.enabled) Engine.Call (mb, "OnAudioFilterRead", data, 2);
		}

		void Mix (float[] data, int frames)
		{
			double step = clip.frequency / (double)AudioSettings.outputSampleRate;
			for (int i = 0; i < frames; i++) {
				if (position >= clip.samples) {
					if (!loop || clip.samples == 0) { Stop (); return; }
					position -= clip.samples;
				}
				int index = (int)position;
				data [2 * i] += clip.Sample (index, 0) * volume;
				data [2 * i + 1] += clip.Sample (index, 1) * volume;
				position += step;
			}
			if (position >= clip.samples && !loop) Stop ();
		}
	}

	/// <summary>A plain device: its clip fills with silence as frames pass.</summary>
	public static class Microphone
	{
		static AudioClip recording;
		static bool loops;
		static double position;

		public static AudioClip Start (string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = AudioClip.Create ("Microphone", lengthSec * frequency, 1, frequency, false, false);
			loops = loop;
			position = 0;
			return recording;
		}

		public static int GetPosition (string deviceName) { return recording ? (int)position : 0; }
		public static void End (string deviceName) { recording = null; }

		internal static void Advance (int outputFrames)
		{
			if (!recording) return;
			position += outputFrames * recording.frequency / (double)AudioSettings.outputSampleRate;
			if (position >= recording.samples) {
				if (loops) position -= recording.samples; else position = recording.samples;
			}
		}
	}

	/// <summary>Reads a local file given as file:// and an absolute path; done at once.</summary>
	public class WWW
	{
		readonly byte[] bytes;
		public string url { get; }
		public string error { get; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }

		public WWW (string url)
		{
			this.url = url;
			if (!url.StartsWith ("file://")) { error = "Malformed URL: " + url; return; }
			string path = url.Substring ("file://".Length);
			try {
				bytes = File.ReadAllBytes (path);
			} catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException) {
				error = "Couldn't open file " + path;
			}
		}

		/// <summary>Decodes the file: WAV with NAudio.Core, MPEG with NLayer; any other type gives an empty clip.</summary>
		public AudioClip GetAudioClip (bool threeD, bool stream, AudioType type)
		{
			var input = new MemoryStream (bytes ?? new byte[0]);
			float[] samples;
			int channels, rate;
			try {
				if (type == AudioType.WAV) {
					using (var reader = new WaveFileReader (input)) {
						var provider = reader.ToSampleProvider ();
						channels = provider.WaveFormat.Channels;
						rate = provider.WaveFormat.SampleRate;
						samples = ReadAll (provider.Read);
					}
				} else if (type == AudioType.MPEG) {
					using (var reader = new NLayer.MpegFile (input)) {
						channels = reader.Channels;
						rate = reader.SampleRate;
						samples = ReadAll (reader.ReadSamples);
					}
				} else {
					return AudioClip.Create ("", 0, 1, AudioSettings.outputSampleRate, threeD, stream);
				}
			} catch (Exception e) when (!(e is OutOfMemoryException)) {
				Debug.Log ("Couldn't decode " + url + ": " + e.Message);
				return AudioClip.Create ("", 0, 1, AudioSettings.outputSampleRate, threeD, stream);
			}
			var clip = AudioClip.Create ("", samples.Length / channels, channels, rate, threeD, stream);
			clip.SetData (samples, 0);
			return clip;
		}

		static float[] ReadAll (Func<float[], int, int, int> read)
		{
			var all = new List<float> ();
			var buffer = new float[8192];
			int n;
			while ((n = read (buffer, 0, buffer.Length)) > 0) all.AddRange (buffer.Take (n));
			return all.ToArray ();
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer = new AudioMixer ();
	}

	/// <summary>Keeps the exposed parameters' values.</summary>
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float> ();
		public bool SetFloat (string name, float value) { values [name] = value; return true; }
		public bool GetFloat (string name, out float value) { return values.TryGetValue (name, out value); }
	}
}
