// Stand-in for NGUI's tweens: TweenScale moves its object's scale from `from` to `to` over
// `duration` as frames pass; TweenAlpha is only declared.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public Vector3 from = new Vector3(1, 1, 1);
	public Vector3 to = new Vector3(1, 1, 1);
	public float duration = 1f;
	private float _factor;
	private bool _playing;

	/// <summary>Plays forward from where the tween stands; once it has ended, only Reset lets it run again.</summary>
	public void Play(bool forward)
	{
		if (!forward || _factor >= 1f)
			return;
		_playing = true;
		Host.Print("tween: " + name);
		Update();
	}

	public void Reset()
	{
		_factor = 0f;
		_playing = false;
	}

	void Update()
	{
		if (!_playing)
			return;
		transform.localScale = new Vector3(from.x + (to.x - from.x) * _factor, from.y + (to.y - from.y) * _factor, from.z + (to.z - from.z) * _factor);
		_playing = _factor < 1f;
		_factor = System.Math.Min(1f, _factor + Time.deltaTime / duration);
	}
}

public class TweenAlpha : MonoBehaviour
{
}
