/*
 * Each frame this reads the VR head pose, snaps the continue panel onto whatever panel collider
 * the gaze hits and puts a flower marker at the hit point. It then picks a button either by touch
 * (only outside VR mode) or by gaze. The picked button gets the cursor circle parented under it,
 * with a gauge that fills over GlobalSettingsData.HeadMoveSpanTime seconds. When the gauge is
 * full, IContinueGUIReciever handlers on this object get OnCircleFullGauge, true for the restart
 * button. CursorCircle's tag records which button is currently held, and losing the hit resets
 * tag, gauge and timer together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ContinueGUI : MonoBehaviour
{
	/// <summary>
	/// Tag on the restart button's collider; any other tag hit on the button layer is handled as
	/// the end button.
	/// </summary>
	private const string RESTART_TAG = "HeadLeft";

	public GlobalSettings GlobalSettingsData;

	public GameObject Panel;
	public GameObject FlowerCircle;
	public GameObject CursorCircle;

	public Image CursorCircleGaugeImage;

	// ボタン
	public GameObject RestartButton;
	public GameObject EndButton;

	// カーソルが滞在する時間
	private double StartTime;

	void Start ()
	{
		// カーソルの円を非アクティブに
		DeactiveCursorCircle ();
		// Only Start hides the flower marker; once the gaze first hits the panel layer it stays
		// visible.
		FlowerCircle.SetActive (false);
	}
	
	void Update ()
	{
		UpdateTracking ();
	}

	private void UpdateTracking ()
	{
		// Without a head the whole frame is skipped, so the gauge keeps its last fill instead of
		// resetting.
		if (Cardboard.Controller == null || Cardboard.Controller.Head == null) {
			Debug.LogError ("***** Can not get the Cardboard's Head Object. *****");
			return;
		}

		CardboardHead head = Cardboard.Controller.Head;	

		// ただ向いている方向をRayで飛ばしてヘッドが向いている方向をDebugで描画するもの
		Debug.DrawRay (
			head.transform.position, 
			head.transform.up * 10, 
			Color.green, 
			0.01f,
			false
		); 
		// ただ向いている方向をRayで飛ばしてヘッドが向いている方向をDebugで描画するもの
		Debug.DrawRay (
			head.transform.position, 
			head.transform.forward * 10, 
			Color.blue, 
			0.01f,
			false
		);

		changePositionPanel (head);

		updateCircle (head);
	}

	private void DeactiveCursorCircle ()
	{
		CursorCircle.SetActive (false);
		// Going back to "Untagged" makes the next hit on either button count as a new target in
		// changeCircle, so its gauge starts from zero.
		CursorCircle.tag = "Untagged";
		// Puts the cursor back under the panel, undoing the move changeCircle makes.
		CursorCircle.transform.SetParent (Panel.transform, false);
		CursorCircleGaugeImage.fillAmount = 0;
		StartTime = 0;
	}

	private void changePositionPanel (CardboardHead head)
	{
		// The ray only sees the panel layer, up to 10 units from the head.
		int mask = LayerMask.GetMask("ContinueGUIPanel");

		Ray ray = new Ray (head.transform.position, head.transform.forward);
		RaycastHit hit;

		bool isHit = Physics.Raycast (ray, out hit, 10.0f, mask);

		if (isHit) {
			Transform HitTransform = hit.collider.gameObject.GetComponent<Transform> ();

			// Only the y components of the two rotation quaternions are compared; when they
			// differ, the panel takes the hit object's rotation and position.
			if (Panel.GetComponent<Transform> ().rotation.y != HitTransform.rotation.y) {
				Panel.GetComponent<Transform> ().rotation = HitTransform.rotation;
				Panel.GetComponent<Transform> ().position = HitTransform.position;
			}

			if (!NagomiUtility.isGameObjectActive (FlowerCircle)) {
				FlowerCircle.SetActive (true);
			}
			FlowerCircle.transform.position = hit.point;
		}
	}

	private void updateCircle (CardboardHead head)
	{
		int mask = LayerMask.GetMask("ContinueGUIButton");

		bool isHit = false;

		bool touch = false;
		Vector3 touchPos = Vector3.zero;
		// In VR mode touches are ignored and only the gaze ray selects.
		if (!GlobalSettings.GetVRMode()) { // VRモードじゃないとき
			touch = Input.touchCount > 0;
			if (touch) {
				touchPos = Input.GetTouch(0).position;
			}
		}

		// When a touch exists, only the first touch is cast through Camera.main; the gaze ray is
		// not tried that frame, even if the touch misses.
		if (touch) { // タッチがあったら		

			RaycastHit hit = new RaycastHit ();
			Ray ray = Camera.main.ScreenPointToRay (touchPos);

			isHit = Physics.Raycast (ray, out hit, 10.0f, mask);

			if (isHit) {
				changeCircle (hit);
			}

		} else { // タッチがなかったら

			Ray ray = new Ray (head.transform.position, head.transform.forward);
			RaycastHit hit;

			isHit = Physics.Raycast (ray, out hit, 10.0f, mask);

			if (isHit) {
				changeCircle (hit);
			}

		}
		// A miss on either path cancels the selection, so touching off the buttons also clears the
		// gauge.
		if (!isHit) {
			DeactiveCursorCircle ();
		}

	}

	private void changeCircle (RaycastHit hit)
	{
		string hitTag = hit.collider.gameObject.tag;	
		// A tag change means a different button (or the first one): start the timer. The same tag
		// means the same button: keep filling.
		if (CursorCircle.tag != hitTag) {
			CursorCircle.SetActive (true);
			CursorCircle.tag = hitTag;
			CursorCircleGaugeImage.fillAmount = 0;
			StartTime = Time.timeSinceLevelLoad;
			if (hitTag == RESTART_TAG) {
				CursorCircle.transform.SetParent (RestartButton.transform, false);
			} else {
				CursorCircle.transform.SetParent (EndButton.transform, false);
			}

		} else {
			var span = Time.timeSinceLevelLoad - StartTime;
			// With HeadMoveSpanTime 2 and 1.5 s elapsed, the fill is 0.75; from 2 s on it clamps
			// to 1.
			var width = Mathf.Clamp ((float)span / GlobalSettingsData.HeadMoveSpanTime, 0.0f, 1.0f);
			CursorCircleGaugeImage.fillAmount = width;

			// StartTime is not reset here, so the event is sent again every frame while the same
			// button stays hit.
			if (width >= 1.0f) {
				// Execute only reaches handlers on this same GameObject and passes null event
				// data.
				ExecuteEvents.Execute<IContinueGUIReciever> (gameObject, null, (recieveTarget, y) => {
					recieveTarget.OnCircleFullGauge(CursorCircle.tag == RESTART_TAG);
				});
			}
		}
	}

}
