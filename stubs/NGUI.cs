// Stand-in for NGUI, the game's UI library, not NGUI's code: only the widgets, tweens and helpers
// that the scripts call.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public float alpha = 1f;
	int mWidth = 100, mHeight = 100;
	float aspectRatio = 1f;
	AspectRatioSource mKeep;

	// Once kept, setting one side sets the other from the ratio the widget had then.
	public AspectRatioSource keepAspectRatio
	{
		get => mKeep;
		set
		{
			mKeep = value;
			aspectRatio = (float)mWidth / mHeight;
		}
	}

	public int width
	{
		get => mWidth;
		set
		{
			mWidth = value;
			if (mKeep == AspectRatioSource.BasedOnWidth)
				mHeight = (int)Math.Round(value / aspectRatio);
		}
	}

	public int height
	{
		get => mHeight;
		set
		{
			mHeight = value;
			if (mKeep == AspectRatioSource.BasedOnHeight)
				mWidth = (int)Math.Round(value * aspectRatio);
		}
	}

	protected void SetSize(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public void MakePixelPerfect()
	{
		if (mainTexture)
			SetSize(mainTexture.width, mainTexture.height);
	}
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIProgressBar : MonoBehaviour
{
	float mValue;

	public float value
	{
		get => mValue;
		set => mValue = Math.Clamp(value, 0f, 1f);
	}
}

public class UIDragObject : MonoBehaviour { }
public class UICenterOnChild : MonoBehaviour { }

/// <summary>
/// Moves tweenFactor from 0 to 1 (forward) or back over duration seconds as the loop runs.
/// </summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	int direction;

	public void PlayForward() => Play(1);
	public void PlayReverse() => Play(-1);

	void Play(int way)
	{
		direction = way;
		enabled = true;
	}

	void Update()
	{
		if (direction == 0)
			return;
		tweenFactor = Math.Clamp(tweenFactor + direction * Time.deltaTime / duration, 0f, 1f);
		if (tweenFactor == 0f || tweenFactor == 1f)
			direction = 0;
		Sample(tweenFactor);
	}

	protected virtual void Sample(float factor) { }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w)
			w.alpha = from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) =>
		transform.position = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);

	// Moves go from where it is to pos; positions here are all world positions.
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition tp = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tp.from = go.transform.position;
		tp.to = pos;
		tp.duration = duration;
		tp.tweenFactor = 0f;
		tp.PlayForward();
		return tp;
	}
}

public class TweenScale : UITweener { }
public class TweenRotation : UITweener { }
public class TweenOrthoSize : UITweener { }

public static class NGUITools
{
	// SendMessage to every active object.
	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in Host.Active())
			go.SendMessage(funcName);
	}
}
