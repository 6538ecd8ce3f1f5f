/*
 * Runs one fade at a time, on the curtain or between two story images, and InitParams must come
 * first because Reset, DrawBlackScreen and FadeReStart use the curtain it stores. Each restart
 * sets the mode and calls Begin, which zeroes the elapsed time and sets the starting alpha at
 * once. Update then adds the frame time; once the span has passed, it finishes the fade and sends
 * OnFadeEnded to the receiver object through ExecuteEvents.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Fades the curtain image in or out, or cross-fades two story images, over a span of game time;
/// at the end the receiver gets OnFadeEnded.
/// </summary>
public class GUIFader : MonoBehaviour {
	public enum FadeType {
		In,		// 黒から透明へ
		Out		// 透明から黒へ
	}

	private GameObject Reciever;
	private GameObject Curtain;
	private Image CurtainImage;
	private Image FromImage;
	private Image ToImage;

	private FadeType Type;
	private bool Fading = false;
	private bool CrossFading = false;
	private float Span;
	private float Elapsed;

	public void InitParams(GameObject reciever, GameObject curtain, Image curtainImage, Image fromImage, Image toImage)
	{
		Reciever = reciever;
		Curtain = curtain;
		CurtainImage = curtainImage;
		FromImage = fromImage;
		ToImage = toImage;
	}

	public void Reset()
	{
		Fading = false;
		SetAlpha(CurtainImage, 0);
		Curtain.SetActive(false);
	}

	public void DrawBlackScreen()
	{
		Fading = false;
		Curtain.SetActive(true);
		SetAlpha(CurtainImage, 1);
	}

	public void FadeReStart(FadeType type, float span)
	{
		FadeReStart(type, span, Reciever);
	}

	public void FadeReStart(FadeType type, float span, GameObject reciever)
	{
		Reciever = reciever;
		Type = type;
		CrossFading = false;
		Curtain.SetActive(true);
		Begin(span);
	}

	// 次の画像を今の画像の上にフェードインし、終わったら今の画像を差し替える
	public void CrossFadeReStart(float span, GameObject reciever, GameObject obj, Image fromImage, Image toImage)
	{
		Reciever = reciever;
		FromImage = fromImage;
		ToImage = toImage;
		CrossFading = true;
		obj.SetActive(true);
		ToImage.gameObject.SetActive(true);
		Begin(span);
	}

	private void Begin(float span)
	{
		Span = span;
		Elapsed = 0;
		Fading = true;
		UpdateAlpha();
	}

	void Update()
	{
		if (!Fading) {
			return;
		}
		Elapsed += Time.deltaTime;
		UpdateAlpha();
		if (Elapsed < Span) {
			return;
		}
		Fading = false;
		// A fade out leaves the curtain shown and black; a cross-fade copies the new sprite into
		// the from-image and hides the to-image, which stays at alpha 1 until a later Begin resets
		// it.
		if (CrossFading) {
			FromImage.sprite = ToImage.sprite;
			ToImage.gameObject.SetActive(false);
		} else if (Type == FadeType.In) {
			Curtain.SetActive(false);
		}
		ExecuteEvents.Execute<IGUIFadeReciever>(Reciever, null, (recieveTarget, y) => {
			recieveTarget.OnFadeEnded();
		});
	}

	private void UpdateAlpha()
	{
		// Example: span 2 and elapsed 0.5 give rate 0.25, so a fade out draws the curtain at alpha
		// 0.25 and a fade in at 0.75.
		float rate = Mathf.Clamp(Elapsed / Span, 0.0f, 1.0f);
		if (CrossFading) {
			SetAlpha(ToImage, rate);
		} else {
			SetAlpha(CurtainImage, (Type == FadeType.Out) ? rate : 1.0f - rate);
		}
	}

	private static void SetAlpha(Image image, float alpha)
	{
		Color color = image.color;
		color.a = alpha;
		image.color = color;
	}
}
