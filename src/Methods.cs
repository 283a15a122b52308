using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shared helpers: sounds, particles, lookups, random numbers, text counters and pausing.
/// </summary>
public static class Methods
{
	// The newest count-up of each text wins; an older one still running stops at its next step.
	private static Dictionary<TextMesh, int> textAnimations = new Dictionary<TextMesh, int>();
	private static int lastAnimationId;

	#region sound and particles
	public static void playSound(AudioSource source)
	{
		if (source != null)
		{
			source.Play();
		}
	}

	public static void stopSound(AudioSource source)
	{
		if (source != null)
		{
			source.Stop();
		}
	}

	public static void playParticles(ParticleSystem ps, bool play)
	{
		if (ps == null)
		{
			return;
		}
		if (play)
		{
			ps.Play();
		}
		else
		{
			ps.Stop();
		}
	}
	#endregion

	#region lookups
	public static GameObject getPlayer()
	{
		return GameObject.FindGameObjectWithTag(Constants.T_PLAYER);
	}

	public static HudScript getHud()
	{
		return Constants.getHud();
	}
	#endregion

	#region random
	/// <summary>
	/// Both ends are included: getRandomNumber(5, 7) gives 5, 6 or 7.
	/// </summary>
	public static int getRandomNumber(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// Shuffles the array in place (Fisher–Yates).
	/// </summary>
	public static void Shuffle(int[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}
	#endregion

	#region text
	public static void UpdateText(TextMesh text, string value)
	{
		if (text != null)
		{
			text.text = value;
		}
	}

	/// <summary>
	/// Counts the text up (or down) from one number to another over seconds of game time. The
	/// coroutine runs on host, so it ends early if host is deactivated; while the game is paused
	/// the count waits and the text is left as it is.
	/// </summary>
	public static void AnimateText(MonoBehaviour host, TextMesh text, int from, int to, float seconds)
	{
		animateText(host, text, from, to, seconds, false);
	}

	/// <summary>
	/// As AnimateText, but in real time, so it also runs while the game is paused.
	/// </summary>
	public static void AnimateTextRealTime(MonoBehaviour host, TextMesh text, int from, int to, float seconds)
	{
		animateText(host, text, from, to, seconds, true);
	}

	private static void animateText(MonoBehaviour host, TextMesh text, int from, int to, float seconds, bool realTime)
	{
		if (text == null)
		{
			return;
		}
		int id = startTextAnimation(text);
		if (seconds <= 0f || host == null || !host.gameObject.activeInHierarchy)
		{
			finishTextAnimation(text, id, to);
			return;
		}
		host.StartCoroutine(animateTextRoutine(host, text, from, to, seconds, id, realTime));
	}

	private static IEnumerator animateTextRoutine(MonoBehaviour host, TextMesh text, int from, int to, float seconds, int id, bool realTime)
	{
		float startTime = Time.realtimeSinceStartup;
		float elapsed = 0f;
		while (elapsed < seconds)
		{
			yield return realTime ? null : _sync(host);
			if (!isCurrentTextAnimation(text, id))
			{
				yield break;
			}
			elapsed = realTime ? Time.realtimeSinceStartup - startTime : elapsed + Time.deltaTime;
			text.text = countValue(from, to, elapsed / seconds).ToString();
		}
		finishTextAnimation(text, id, to);
	}

	private static int countValue(int from, int to, float t)
	{
		return Mathf.RoundToInt(Mathf.Lerp(from, to, Mathf.Clamp01(t)));
	}

	private static int startTextAnimation(TextMesh text)
	{
		lastAnimationId++;
		textAnimations[text] = lastAnimationId;
		return lastAnimationId;
	}

	private static bool isCurrentTextAnimation(TextMesh text, int id)
	{
		int current;
		return text != null && textAnimations.TryGetValue(text, out current) && current == id;
	}

	private static void finishTextAnimation(TextMesh text, int id, int to)
	{
		if (!isCurrentTextAnimation(text, id))
		{
			return;
		}
		text.text = to.ToString();
		textAnimations.Remove(text);
	}
	#endregion

	#region pause
	public static void pauseGame()
	{
		Time.timeScale = 0f;
	}

	public static void resumeGame()
	{
		Time.timeScale = 1f;
	}

	public static bool isPaused()
	{
		return Time.timeScale == 0f;
	}

	/// <summary>
	/// What a coroutine yields after each step: nothing to wait for while the game runs, else a
	/// coroutine on behaviour that ends when the game is resumed.
	/// </summary>
	public static Coroutine _sync(MonoBehaviour behaviour)
	{
		if (!isPaused())
		{
			return null;
		}
		return behaviour.StartCoroutine(waitWhilePaused());
	}

	private static IEnumerator waitWhilePaused()
	{
		while (isPaused())
		{
			yield return null;
		}
	}
	#endregion
}
